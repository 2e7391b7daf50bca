/*
 * A stage blackout texture whose prepare step always succeeds before the base preparation runs.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage {
	public class BlackOut : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}
}
