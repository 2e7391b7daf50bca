/*
 * Shows a 279-square gloss texture in front of a mino that fades in and out every half second,
 * then removes itself after 2.5 seconds.
 */
using UnityEngine;
using ZennoVik;

namespace Controller.Game.Stage
{
	public class MinoGloss : ZennoVik.Component.Texture, IBase
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(0, 0, -5);
				imageName = "Game/mino_gloss";
				textureSize = new Vector2(279, 279);
				depth = 50;
				
				ZennoVik.Tween.Alpha alpha = gameObject.AddComponentOnce<ZennoVik.Tween.Alpha>();
				alpha.from = 0;
				alpha.to = 1;
				alpha.duration = 0.5f;
				alpha.loopType = ZennoVik.Tween.LoopType.pingPong;
				alpha.Run();
				
				// The fade tween is destroyed half a second before the object, so the pulse stops
				// at whatever alpha it had reached.
				Destroy(alpha, 2);
				Destroy(gameObject, 2.5f);
				
				return true;
			};
			
			base.Prepare();
		}
	}
}
