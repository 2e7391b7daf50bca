/*
 * A stamp sprite from the "GameStage" atlas that starts invisible. RunEffect shrinks it from 1.5
 * to 1 while fading it in over 1 second, and destroys it after 2.5 seconds.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using UnityEngine;

namespace Controller.Game.Stage {
	public class FlowerCircle : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(0.0f, 0.0f, -10.0f);
				atlasName = "GameStage";
				imageName = "img_congratulation_stamp";
				// It starts fully transparent, so nothing shows until RunEffect fades it in.
				alpha = 0.0f;
				return true;
			};
			base.Prepare();
		}

		public void RunEffect() {
			var scale = gameObject.AddComponentOnce<Scale>();
			scale.from = new Vector3(1.5f, 1.5f, 1.0f);
			scale.to = new Vector3(1.0f, 1.0f, 1.0f);
			scale.duration = 1.0f;
			scale.Run();

			var alpha = gameObject.AddComponentOnce<Alpha>();
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = 1.0f;
			alpha.Run();

			this.position = new Vector3(0.0f, -2000.0f, 2000.0f);

			Destroy(gameObject, 2.5f);
		}
	}
}
