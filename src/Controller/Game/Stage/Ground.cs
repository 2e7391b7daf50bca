/*
 * The ground strip along the bottom of the stage, at y -565 and z 10. It is chosen by the current
 * map, e.g. map 2 uses "Game/ground_02". Its 2272 width matches the background texture.
 */
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage {
	public class Ground : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(0.0f, -565.0f, 10.0f);
				textureSize = new Vector2(2272.0f, 408.0f);
				depth = 1;
				imageName = StringExtension.Sprintf("Game/ground_{0:D2}", this.Root().currentMapNumber);
				return true;
			};
			base.Prepare();
		}
	}
}
