/*
 * Time-up text image that enters from above. It starts at y 1200 tilted 30 degrees, and over one
 * second it drops to y 200 while turning to -10 degrees.
 */
using UnityEngine;
using Controller.Main;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Game.Stage
{
	public class TimeUpText : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(0f, 1200f, -2f);
					rotation = new Vector3(0f, 0f, 30f);
					atlasName = "GameStage";
					imageName = "img_sorry_text";
					
					PositionY moveTop = gameObject.AddComponentOnce<PositionY>();
					moveTop.from = 1200f;
					moveTop.to = 200f;
					moveTop.duration = 1f;
					moveTop.Run();
					
					// This is run right after the drop, so both tweens play together, neither with
					// an easing set.
					Rotation rotate = gameObject.AddComponentOnce<Rotation>();
					rotate.from = new Vector3(0f, 0f, 30f);
					rotate.to = new Vector3(0f, 0f, -10f);
					rotate.duration = 1f;
					rotate.Run();
					
					return (true);
				}
			;
			
			base.Prepare();
		}
	}
}
