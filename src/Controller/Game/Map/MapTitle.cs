/*
 * Places the title at the configured x and y with z at -150, and takes both atlas and image from
 * the map number padded to two digits. For map 2 these are "Map02" and "img_map_02_title".
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
    // タイトル画像
	public class MapTitle : MapAbstractSprite
	{
        // 画像を生成
		public override void Prepare()
		{
			this.prepareDelegate +=	() =>
			{
                this.position = new Vector3(this.setting.mapTitleSetting.position.x, this.setting.mapTitleSetting.position.y, -150.0f);
                
                this.atlasName = string.Format("Map{0:D2}", this.setting.number);
                this.imageName = string.Format("img_map_{0:D2}_title", this.setting.number);
            
				return true;
			};
			
			base.Prepare();
		}
	}
}
