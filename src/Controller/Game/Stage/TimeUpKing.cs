/*
 * Shows the GameStage atlas image img_sorry_king left of centre at z -1 on the time-up screen,
 * with no tween.
 */
using UnityEngine;
using Controller.Main;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Game.Stage
{
	public class TimeUpKing : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(-300f, -50f, -1f);
					atlasName = "GameStage";
					imageName = "img_sorry_king";
					
					return (true);
				}
			;
			
			base.Prepare();
		}
	}
}
