/*
 * A picture frame texture that adds only an always-succeeding prepare step before running the base
 * preparation.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Picture {
	public class PictureFrame : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}
}
