/*
 * Plays the long congratulation effect: a blackout, the king and message, then five fireworks at
 * shuffled positions. Perform waits for the "Fireworks" atlas and then launches the fireworks 0.1
 * seconds apart. It ends with a 2-second hold so the last firework can finish its own 0.75-second
 * Perform. LoadStamp is separate and adds a Stamp when it is called.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik.Component;
using ZennoVik;
using UnityEngine;

namespace Controller.Game.Stage {
	public class EffectLong : ZennoVik.Component.Base, IBase {
		/// <summary>
		/// This must not exceed the length of either position list, which is five values each.
		/// </summary>
		private const int FIREWORK_COUNT = 5;

		public Stamp stamp;
		public List<Firework> fireworks = new List<Firework>();

		private float[] fireworkPositionXList = {
			-800.0f, -400.0f, 100.0f, 360.0f, 700.0f
		};

		private float[] fireworkPositionYList = {
			-500.0f, -400.0f, -200.0f, -100.0f, 0.0f
		};

		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(0.0f, 0.0f, -150.0f);
				scale = Vector3.one;
				return true;
			};
			base.Prepare();
		}

		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());

			var blackOut = this.Instantiate<BlackOut>();
			blackOut.position = Vector3.zero;

			this.Instantiate<CongratulationKing>();
			this.Instantiate<CongratulationMessage>();

			ZennoVik.ResourceLoader.instance.PrepareAtlas("Fireworks");
			// Polls every 0.05 seconds until the atlas requested just above is ready.
			for (;!ZennoVik.ResourceLoader.instance.IsReadyAtlas("Fireworks");) {
				yield return new WaitForSeconds(0.05f);
			}

			yield return new WaitForSeconds(1.0f);
			// The two lists are shuffled separately, so firework i takes X[i] and Y[i]. The
			// pairings change from run to run, but the values always come from these ten numbers.
			fireworkPositionXList.Shuffle();
			fireworkPositionYList.Shuffle();
			for (int i = 0;i < FIREWORK_COUNT;++i) {
				var firework = this.Instantiate<Firework>();
				firework.position = new Vector3(fireworkPositionXList[i], fireworkPositionYList[i], -85.0f);
				fireworks.Add(firework);
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(2.0f);
		}

		public void LoadStamp() {
			stamp = this.Instantiate<Stamp>();
		}
	}
}
