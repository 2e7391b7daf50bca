/*
 * Runs the seal for the current stage. Prepare picks the map atlas and the seal image from
 * monumentSettingDictionary. Perform moves the seal out of the stage container into the Curtain
 * container, moving both its transform and its widget registration. MoveMonumentPosition then
 * tweens the seal to its monument spot and shrinks it by the map's ratio. When the scale tween
 * completes, the seal is handed to the Map container. MoveMonumentPosition expects Perform to have
 * run first, because its callback removes the sprite from the Curtain panel.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StampSeal : ZennoVik.Component.Sprite, IBase
    {
        /// <summary>
        /// Scale factor by map number, for maps 1 to 5 only. For example, on map 4 a local scale of
        /// 1 ends at 1.7, and on map 3 at 0.55.
        /// </summary>
        private static Dictionary<int, float> scaleRatioMap = new Dictionary<int, float>()
        {
            {1, 0.7f},
            {2, 0.8f},
            {3, 0.55f},
            {4, 1.7f},
            {5, 0.6f},
        };

        public override void Prepare()
        {
            prepareDelegate += () => {
                position = new Vector3(0.0f, 0.0f, -200.0f);
                // For example, map 3 gives atlas "Map03".
                atlasName = string.Format("Map{0:D2}", this.Root().currentMapNumber);
                // Looks up the current stage number, which must be a key in
                // monumentSettingDictionary.
                imageName = string.Format("img_map_{0:D2}_seal_{1}", this.Root().currentMapNumber, this.Root().monumentSettingDictionary[this.Root().currentStageNumber].image);
                return true;
            };
            
            base.Prepare();
        }
        
        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            // StageContainerのタワー中央にいるので、スタンプシールはCurtainContainerに移動
            if(null != this.Container()) {
                // The parent, the sprite's panel and the panel's widget list all change together,
                // so the Curtain panel draws the seal.
                transform.parent = this.Root().GetContainer<Curtain.Container>().transform;
                sprite.panel = this.Root().GetContainer<Curtain.Container>().panel;
                this.Container().panel.RemoveWidget(sprite);
                this.Root().GetContainer<Curtain.Container>().panel.AddWidget(sprite);
            }
        }

        public void MoveMonumentPosition() {
            {
                PositionX positionX = gameObject.AddComponentOnce<PositionX>();
                positionX.from  = position.x;
                // Only x uses easeOutQuad; y, z and scale run with the tween's default easing, and
                // all four last 1 second.
                positionX.to    = this.Root().monumentSettingDictionary[this.Root().currentStageNumber].position.x;
                positionX.duration   = 1.0f;
                positionX.easeType   = EaseType.easeOutQuad;
                positionX.Run();
            }
            {
                PositionY positionY = gameObject.AddComponentOnce<PositionY>();
                positionY.from  = position.y;
                positionY.to    = this.Root().monumentSettingDictionary[this.Root().currentStageNumber].position.y;
                positionY.duration   = 1.0f;
                positionY.Run();
            }
            {
                PositionZ positionZ = gameObject.AddComponentOnce<PositionZ>();
                positionZ.from  = position.z;
                positionZ.to    = -50.0f;
                positionZ.duration   = 1.0f;
                positionZ.Run();
            }
            {
                Scale scale = gameObject.AddComponentOnce<Scale>();
                scale.from  = transform.localScale;
                // Only x and y are scaled by the ratio; z is set to 1.
                scale.to    = new Vector3(transform.localScale.x * scaleRatioMap[this.Root().currentMapNumber], transform.localScale.y * scaleRatioMap[this.Root().currentMapNumber], 1.0f);
                scale.duration   = 1.0f;
                scale.onCompleteCallback = () => {
                    // When the scale tween ends, the seal moves from the Curtain panel to the Map
                    // panel, so it stays on the map at depth 5.
                    transform.parent = this.Root().GetContainer<Map.Container>().transform;
                    sprite.panel = this.Root().GetContainer<Map.Container>().panel;
                    this.Root().GetContainer<Curtain.Container>().panel.RemoveWidget(sprite);
                    this.Root().GetContainer<Map.Container>().panel.AddWidget(sprite);

                    sortingOrder = 0;
                    depth = 5;

                    sprite.depth = 5;
                };
                scale.Run();
            }
        }
    }
}
