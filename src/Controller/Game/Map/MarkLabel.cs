/*
 * Number label for a mark, named with the stage number padded to two digits, such as
 * "mark_label_07". Its text is the number without padding, so "7", set at y 10, or at y -5 when
 * the sibling MarkStage's kind is STAR.
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;
using Controller.Game.Stage;

namespace Controller.Game.Map
{
	public class MarkLabel : ZennoVik.Component.Label
	{
		public MarkSetting setting;
		public MapSetting mapSetting;
		
        public override void Prepare()
        {
        	prepareDelegate +=	() =>
            {
                this.name = string.Format("mark_label_{0:D2}", this.setting.number);
                float y = 10;
                if (GameObject.Find("mark_stage_" + string.Format("{0:D2}", this.setting.number)).GetComponent<MarkStage>().setting.mark == MarkSetting.Mark.STAR) {
                    y = -5;
                }
                this.position = new Vector3(0, y, -45);
                this.text = string.Format("{0}", this.setting.number);
                
                return true;
            };

			base.Prepare();            
        }
	}
}
