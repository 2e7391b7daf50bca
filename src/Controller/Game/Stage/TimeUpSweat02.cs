/*
 * Sweat image at the upper right of the time-up screen that slides down from y 550 to y 300 over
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
	public class TimeUpSweat02 : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(500f, 550f, -1f);
					atlasName = "GameStage";
					imageName = "img_sweat_02";
					
					// from equals the starting y set above, so the slide begins without a jump.
					PositionY moveTop = gameObject.AddComponentOnce<PositionY>();
					moveTop.from = 550f;
					moveTop.to = 300f;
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
