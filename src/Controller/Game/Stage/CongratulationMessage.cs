/*
 * Shows the congratulation message sprite from the "GameStage" atlas at y 450. It has the same
 * depth 90 and z -90 as the congratulation king below it.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage {
	public class CongratulationMessage : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(0.0f, 450.0f, -90.0f);
				depth = 90;
				atlasName = "GameStage";
				imageName = "img_congratulation_message";
				return true;
			};
			base.Prepare();
		}
	}
}
