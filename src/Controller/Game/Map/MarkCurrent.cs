/*
 * Current-stage marker placed inside its mark at z -5. It sits at y -35 when the sibling
 * MarkStage's mark kind is STAR and at y -15 otherwise, and it pulses from 1 to 1.1 and back every
 * half second.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using UnityEngine;
using Controller.Main;
using Model;
using Controller.Game.Stage;

namespace Controller.Game.Map
{
	public class MarkCurrent : ZennoVik.Component.Sprite
	{
		public MarkSetting setting;
		public MapSetting mapSetting;
		
        public override void Prepare()
        {
        	prepareDelegate +=	() =>
            {
                this.name = "mark_current";
                float y = -15;
                // GameObject.Find returns null when no object has this name, and GetComponent on
                // null then throws, so "mark_stage_NN" must already exist. Example: stage 7 looks
                // up "mark_stage_07".
                if (GameObject.Find("mark_stage_" + string.Format("{0:D2}", this.setting.number)).GetComponent<MarkStage>().setting.mark == MarkSetting.Mark.STAR) {
                    y = -35;
                }
                this.position = new Vector3(0, y, -5);
                
                var effect = this.gameObject.AddComponentOnce<Scale>();
                effect.from = new Vector3(1, 1, 1);
                effect.to = new Vector3(1.1F, 1.1F, 1);
                effect.duration = 0.5F;
                effect.easeType = EaseType.linear;
                effect.loopType = LoopType.pingPong;
                effect.Run();
                
                return true;
            };

			base.Prepare();            
        }
	}
}
