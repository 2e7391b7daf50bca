/*
 * Picks the mark icon from the mark kind in lower case plus a state suffix, and isCurrent wins
 * over isCleared. Example: a STAR mark that is current uses "img_map_mark_star_current", and one
 * with neither flag uses "img_map_mark_star_locked".
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
	public class MarkStage : ZennoVik.Component.Sprite
	{
		public MarkSetting setting;
		public MapSetting mapSetting;
		public bool isCleared = false;
		public bool isCurrent = false;
		
        public override void Prepare()
        {
        	prepareDelegate +=	() =>
            {
                this.name = string.Format("mark_stage_{0:D2}", this.setting.number);
                string suffix;
				if(this.isCurrent)
				{
					suffix = "current";
				}
				else if(this.isCleared)
				{
					suffix = "cleared";
				}
				else {
					suffix = "locked";
				}
                this.imageName = "img_map_mark_" + this.setting.mark.ToString().ToLower() + "_" + suffix;
                
                return true;
            };

			base.Prepare();            
        }
	}
}
