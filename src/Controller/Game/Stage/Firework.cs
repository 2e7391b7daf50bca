/*
 * One firework sprite that shows a random variant, rises, and then steps through three frames. Its
 * position is set by EffectLong after it is created, and Perform reads that position.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik.Component;
using ZennoVik;
using ZennoVik.Tween;
using UnityEngine;

namespace Controller.Game.Stage {
	public class Firework : ZennoVik.Component.Sprite, IBase {
		int index;

		public override void Prepare() {
			prepareDelegate += delegate() {
				// The integer form of Random.Range excludes its upper bound, so index is 1, 2 or
				// 3. For example, 2 gives "fireworks_02_01".
				index = Random.Range(1, 4);

				atlasName = "Fireworks";
				imageName = string.Format("fireworks_{0:D2}_01", index);
				depth = 88;
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// The firework waits 0.25 seconds, then rises 400 units from its current y over 0.25
		/// seconds. After that it switches to frame 02, and 0.25 seconds later to frame 03, for
		/// 0.75 seconds in total.
		/// </summary>
		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());
			yield return new WaitForSeconds(0.25f);

			var positionY = gameObject.AddComponentOnce<PositionY>();
			positionY.from = position.y;
			positionY.to = position.y + 400;
			positionY.duration = 0.25f;
			positionY.Run();
			yield return new WaitForSeconds(0.25f);

			imageName = string.Format("fireworks_{0:D2}_02", index);
			yield return new WaitForSeconds(0.25f);
			imageName = string.Format("fireworks_{0:D2}_03", index);
		}
	}
}
