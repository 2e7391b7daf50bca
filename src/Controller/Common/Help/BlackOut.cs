/*
 * A help-screen texture whose Prepare queues a step that simply reports success, then runs the
 * base Prepare.
 */
using Controller.Main;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Common.Help {
	public class BlackOut : ZennoVik.Component.Texture, IBase {
		private static Base.PrepareDelegate sharedPrepareDelegate;
		
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}
}
