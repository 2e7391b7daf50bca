/*
 * Builds the result screen shown after a picture is finished: a background, the current map's
 * title, a stamp sprite and four labels. Result.Perform creates all of them together and shows the
 * stage container's next button three seconds later. The label classes read the per-stage settings
 * through Root(): one shows how many stages there are, and another shows a sum derived from each
 * stage's line count.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik.Component;
using UnityEngine;
using Model;

namespace Controller.Game.Picture {
	public class Result : ZennoVik.Component.Base, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// The base Perform finishes before anything else runs. Then there is a 1-second pause, all
		/// seven children are created in the same frame, and the next button appears 3 seconds
		/// later, about 4 seconds after the base Perform.
		/// </summary>
		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());

			yield return new WaitForSeconds(1.0f);
			this.Instantiate<ResultBackground>();
			this.Instantiate<ResultMapTitle>();
			this.Instantiate<ResultKingStamp>();
			this.Instantiate<ResultLabel01>();
			this.Instantiate<ResultLabel02>();
			this.Instantiate<ResultLabel03>();
			this.Instantiate<ResultLabel04>();

			yield return new WaitForSeconds(3.0f);
			this.Container().ShowButtonNext();
		}
	}

	public class ResultBackground : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}

	public class ResultKingStamp : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}

	public class ResultLabel01 : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				// The text is a fixed caption. It has no position of its own, so the base default
				// applies.
				text = "ステージすう";
				return true;
			};
			base.Prepare();
		}
	}

	public class ResultLabel02 : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(-400.0f, 0, -1.0f);
				text = string.Format("{0}", CalculateStageCount());
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Counts the entries in the stage settings dictionary, whatever their lineCount values
		/// are. An empty dictionary shows "0".
		/// </summary>
		private int CalculateStageCount() {
			return this.Root().stageSettingDictionary.Count;
		}
	}

	public class ResultLabel03 : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				position = new Vector3(-400.0f, -150.0f, -1.0f);
				text = "つくったブロック";
				return true;
			};
			base.Prepare();
		}
	}

	public class ResultLabel04 : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				text = string.Format("{0}", CalculateMinoCount());
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Adds five for each line of every stage, e.g. two stages with lineCount 3 and 4 give 15 +
		/// 20 = 35. An empty dictionary yields 0.
		/// </summary>
		private int CalculateMinoCount() {
			var sum = 0;
			foreach(KeyValuePair<int, StageSetting> pair in this.Root().stageSettingDictionary) {
				var stageSetting = pair.Value;
				sum += stageSetting.lineCount * 5;
			}

			return sum;
		}
	}

	public class ResultMapTitle : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				// Both names come from the current map number padded to two digits, e.g. map 3
				// gives atlas "Map03" and image "img_map_03_title".
				atlasName = string.Format("Map{0:D2}", this.Root().currentMapNumber);
				imageName = string.Format("img_map_{0:D2}_title", this.Root().currentMapNumber);
				return true;
			};
			base.Prepare();
		}
	}
}
