/*
 * Places a monument at its configured x and y with z at -20 and takes its sprite from the map's
 * atlas. For map 1 and image value X this is atlas "Map01" and image "img_map_01_monument_X".
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
	public class Monument : ZennoVik.Component.Sprite
	{
		public MonumentSetting setting;
		public MapSetting mapSetting;
		
        public override void Prepare()
        {
        	prepareDelegate +=	() =>
            {
                this.name = "monument_" + this.setting.image;
                this.position = new Vector3(this.setting.position.x, this.setting.position.y, -20);
                
                this.atlasName = string.Format("Map{0:D2}", this.mapSetting.number);
                this.imageName = string.Format("img_map_{0:D2}_monument_{1}", this.mapSetting.number, this.setting.image);
                
                return true;
            };

			base.Prepare();            
        }
	}
}
