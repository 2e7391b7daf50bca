/*
 * Shows the celebrating king sprite at the front of the congratulation effect. Its image animation
 * starts only after the base Perform has finished and its atlas reports ready.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Component;
using ZennoVik.Behaviour;

namespace Controller.Game.Stage {
	public class CongratulationKing : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(0.0f, -200.0f, -90.0f);
				atlasName = "CongratulationKing";
				imageName = "img_game_character_king_peace_01";
				depth = 90;
				return true;
			};
			base.Prepare();
		}

		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());
			// Polls each frame until the "CongratulationKing" atlas is ready, so the animation is
			// not set up before its images are loaded.
			for (;!ZennoVik.ResourceLoader.instance.IsReadyAtlas("CongratulationKing");) {
				yield return 0;
			}

			SpriteAnimation.AddComponentTo (this, "img_game_character_king_peace_", 2, true);
		}
	}
}
