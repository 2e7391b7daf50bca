/*
 * Sweat image at the upper left of the time-up screen that slides down from y 350 to y 150 over
 * one second with ease-out.
 */
using UnityEngine;
using Controller.Main;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Game.Stage
{
	public class TimeUpSweat01 : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(-650f, 350f, -1f);
					atlasName = "GameStage";
					imageName = "img_sweat_01";
					
					// from equals the starting y set above, so the slide begins without a jump.
					PositionY moveTop = gameObject.AddComponentOnce<PositionY>();
					moveTop.from = 350f;
					moveTop.to = 150f;
					moveTop.duration = 1f;
					moveTop.easeType = EaseType.easeOutQuad;
					moveTop.Run();
					
					return (true);
				}
			;
			
			base.Prepare();
		}
	}
}
