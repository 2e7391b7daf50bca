/*
 * Adds a Rotation tween that turns the sprite from 0 to 180 degrees about z over four seconds at a
 * steady rate, then starts again from 0 on each loop.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
	public class MapKingShine : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate += 	() =>
			{
				{
					ZennoVik.Tween.Rotation tween = this.gameObject.AddComponentOnce<ZennoVik.Tween.Rotation>();
					
					tween.from = new Vector3(0, 0, 0);
					tween.to = new Vector3(0, 0, 180);
					tween.duration = 4;
					tween.easeType = EaseType.linear;
					tween.loopType = LoopType.loop;
					tween.Run();
				}
				
				return true;
			};
			
			base.Prepare();
		}
	}
}
