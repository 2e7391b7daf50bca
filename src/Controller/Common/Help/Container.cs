/*
 * Sets up the help layer: its Prepare names it, resets its transform, moves it to z -110 and
 * creates a centered BlackOut and Items. The extension methods find Root and this layer by scene
 * path on every call.
 */
using Controller.Main;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Common.Help {
	public class Container : ZennoVik.Component.Container, IBase {
		public BlackOut blackOut;
		public Items items;

		public override void Prepare() {
			prepareDelegate += delegate() {
				// This name must match the last segment of the path that Container() below
				// searches for.
				name = "ContainerHelp";
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;
				position = new Vector3(0.0f, 0.0f, -110.0f);
				blackOut = Instantiate<BlackOut>(Anchor.Side.MiddleCenter);
				items = Instantiate<Items>(Anchor.Side.MiddleCenter);
				return true;
			};
			base.Prepare();
		}
	}
	
	public static class IBaseExtensions {
		public static Controller.Main.Root Root(this IBase self) {
			return GameObject.Find("Root").GetComponent<Controller.Main.Root>();
		}
		public static Container Container(this IBase self) {
			return GameObject.Find("Root/Camera/ContainerHelp").GetComponent<Container>();
		}
	}
}
