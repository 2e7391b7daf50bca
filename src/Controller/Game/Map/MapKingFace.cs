/*
 * Adds a Scale tween that grows the sprite from 1 to 1.1 in x and y over one second and back
 * again, easing in and out, so the face pulses without end.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using UnityEngine;
using Controller.Main;
using Model;

namespace Controller.Game.Map
{
	public class MapKingFace : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate += 	() =>
			{
				{
					Scale tween = this.gameObject.AddComponentOnce<Scale>();
					
					tween.from = new Vector3(1, 1, 1);
					tween.to = new Vector3(1.1F, 1.1F, 1);
					tween.duration = 1;
					tween.easeType = EaseType.easeInOutQuad;
					tween.loopType = LoopType.pingPong;
					tween.Run();
				}
				return true;
			};
			
			base.Prepare();
		}
	}
}
