/*
 * A picture outer container whose prepare step always succeeds, and which then runs the base
 * preparation.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Picture {
	public class PictureOuter : ZennoVik.Component.Base, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}
}
