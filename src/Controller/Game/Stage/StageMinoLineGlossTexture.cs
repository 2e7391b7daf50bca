/*
 * A large gloss image that starts at y 500. After a 0.5 second delay it tweens to -500 over 0.5
 * seconds. When the tween completes, both the tween component and the whole object are destroyed
 * 0.5 seconds later, so the sweep is gone about 1.5 seconds after Run.
 */
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StageMinoLineGlossTexture : ZennoVik.Component.Texture, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () => {
                
                position     = new Vector3(0.0f, 500.0f, -5.0f);
                imageName    = "Game/mino_line_gloss";
                textureSize  = new Vector2(1609.0f, 775.0f);
                depth = 50;

                {
                    PositionY positionY = gameObject.AddComponentOnce<PositionY>();
                    positionY.from  = 500.0f;
                    positionY.to    = -500.0f;
                    positionY.duration   = 0.5f;
                    positionY.delay      = 0.5f;
                    // Destroying gameObject also removes this texture, so nothing has to clean it
                    // up from outside.
                    positionY.onCompleteCallback = () => {
                        Destroy(positionY, 0.5f);
                        Destroy(gameObject, 0.5f);
                    };
                    positionY.Run();
                }
                return true;
            };
            
            base.Prepare();
        }
    }
}
