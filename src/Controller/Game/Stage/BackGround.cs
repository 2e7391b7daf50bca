/*
 * A full-screen background texture chosen by the current map number, e.g. map 2 uses
 * "Background/game_02". The stage container preloads this same path in its texture list.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using Model;

namespace Controller.Game.Stage {
	public class BackGround : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				imageName = string.Format("Background/game_{0:D2}", this.Root().currentMapNumber);
				textureSize = new Vector2(2272, 1440);
				return true;
			};
			base.Prepare();
		}
	}
}
