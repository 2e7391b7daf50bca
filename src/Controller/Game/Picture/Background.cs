/*
 * A sprite whose preparation step adds nothing and returns true, so only the base sprite setup
 * applies; the picture Container creates it in Perform.
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Controller.Menu.Main;
using Model;

namespace Controller.Game.Picture
{
    // 背景画像
	public class Background : ZennoVik.Component.Sprite, IBase
	{
        // 画像を生成
		public override void Prepare()
		{
			this.prepareDelegate +=	() =>
			{
		
				return true;
			};
			
			base.Prepare();
		}
	}
}
