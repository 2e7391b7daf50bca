/*
 * Chooses the background texture from the map number, padded to two digits, so map 3 gives
 * "Map/img_03".
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
    // 背景画像
	public class MapPicture : MapAbstractTexture
	{
        // 画像を生成
		public override void Prepare()
		{
			this.prepareDelegate +=	() =>
			{
                this.imageName = string.Format("Map/img_{0:D2}", this.setting.number);
            
				return true;
			};
			
			base.Prepare();
		}
	}
}
