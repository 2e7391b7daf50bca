/*
 * Plays the closing thanks sequence and then returns to the main menu. Perform creates the
 * background, paper, king, sealing and count label and keeps references to them. Run then drives
 * those references through a timed script using the shared game curtain and the picture's outer
 * container. Perform must finish before Run starts, because Run calls the Run coroutine of each
 * stored child. Each child Run only starts a tween, so the order of the animations is set by Run's
 * waits.
 */
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using PreviewLabs;
using UnityEngine;
using Controller.Menu.Main;
using ZennoVik.Behaviour;
using ZennoVik.Tween;

namespace Controller.Game.Picture {
	public class Thanks : ZennoVik.Component.Base, IBase {
		public ThanksPaper thanksPaper;
		public ThanksKing thanksKing;
		public ThanksSealing thanksSealing;
		public ThanksCountLabel thanksCountLabel;
		public ThanksSpecialLabel thanksSpecialLabel;
		public ThanksSpecialKing thanksSpecialKing;

		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Only the paper, king, sealing and count label are kept in fields, because Run starts
		/// their animations later. The background is created and then left alone.
		/// </summary>
		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());

			this.Instantiate<ThanksBackground>();
			thanksPaper = this.Instantiate<ThanksPaper>();
			thanksKing = this.Instantiate<ThanksKing>();
			thanksSealing = this.Instantiate<ThanksSealing>();
			thanksCountLabel = this.Instantiate<ThanksCountLabel>();
		}
				
		/// <summary>
		/// The whole script takes about 22 seconds: 1 + 1 + 1 + 2 + 5 + 0.55 + 10 + 1.5. The child
		/// coroutines are started without being awaited, so they run alongside these waits.
		/// </summary>
		public IEnumerator Run() {
			this.Root().containerGameCurtain.Open();
			yield return new WaitForSeconds(1.0f);

			// Moves the whole thanks group to z -400 before the paper begins to scale.
			transform.localPosition = new Vector3(0, 0, -400);
			StartCoroutine(thanksPaper.Run());

			yield return new WaitForSeconds(1.0f);
			this.Root().containerGameCurtain.Close();
			yield return new WaitForSeconds(1.0f);

			StartCoroutine(thanksCountLabel.Run());
			StartCoroutine(thanksKing.Run());

			yield return new WaitForSeconds(2.0f);

			StartCoroutine(thanksSealing.Run());

			yield return new WaitForSeconds(5.0f);

			// Blanks the picture behind this screen before the group drops away, so it is not
			// shown again when the curtain opens.
			this.Root().containerGamePicture.picture.pictureImage.imageName = "Common/blank";

			// The group falls to y -1200 over 0.5 seconds with a back-ease. The 0.55-second wait
			// below lets the fall finish before the special label and king appear.
			var positionY = gameObject.AddComponentOnce<PositionY>();
			positionY.to = -1200.0f;
			positionY.duration = 0.5f;
			positionY.easeType = EaseType.easeInBack;
			positionY.Run();

			this.Root().containerGameCurtain.Open();
			yield return new WaitForSeconds(0.55f);

			// These two are created under the picture's outer container, not under this object, so
			// they stay in view after the thanks group has dropped off screen.
			thanksSpecialLabel = this.Root().containerGamePicture.picture.pictureOuter.Instantiate<ThanksSpecialLabel>();
			thanksSpecialKing = this.Root().containerGamePicture.picture.pictureOuter.Instantiate<ThanksSpecialKing>();

			yield return new WaitForSeconds(10.0f);

			// Hiding them before the curtain closes keeps them from showing through during the
			// switch back to the menu.
			thanksSpecialLabel.alpha = 0.0f;
			thanksSpecialKing.alpha = 0.0f;
			this.Root().containerGameCurtain.Close();
			yield return new WaitForSeconds(1.5f);

			// Switches to the main menu container. The two booleans are passed straight to
			// ToggleContainer.
			this.Root().ToggleContainer<Controller.Menu.Main.Container, Container>(true, false);
		}
	}

	public class ThanksBackground : ZennoVik.Component.Texture, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}

	public class ThanksCountLabel : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				// Reads the saved "countMaster" value, falling back to 1234 when none is stored.
				// The format adds group separators, e.g. 1234 becomes "1,234" under an English
				// culture. MakePixelPerfect runs after the text is set so the label is sized to
				// the new text.
				var gameCount = PreviewLabs.PlayerPrefs.GetInt("countMaster", 1234);
				text = string.Format("{0:#,0}", gameCount);
				label.MakePixelPerfect();
				return true;
			};
			base.Prepare();
		}
				
		/// <summary>
		/// Waits one frame, then fades the label in over 1 second.
		/// </summary>
		public IEnumerator Run() {
			yield return 0;
			var alpha = gameObject.AddComponentOnce<Alpha>();
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = 1.0f;
			alpha.Run();
		}
	}

	public class ThanksKing : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Waits one frame, then fades the king in over 1 second.
		/// </summary>
		public IEnumerator Run() {
			yield return 0;
			var alpha = gameObject.AddComponentOnce<Alpha>();
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = 1.0f;
			alpha.Run();
		}
	}

	public class ThanksPaper : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Waits 1 second, then grows the paper in x and y from 1 to 1.5 over 1 second.
		/// </summary>
		public IEnumerator Run() {
			yield return new WaitForSeconds(1.0f);
			var scale = gameObject.AddComponentOnce<Scale>();
			scale.from = new Vector3(1, 1, 1);
			scale.to = new Vector3(1.5f, 1.5f, 1);
			scale.duration = 1.0f;
			scale.Run();
		}
	}

	public class ThanksSealing : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Fades in while shrinking from 1.2 times the current scale back to that scale over 1
		/// second, e.g. a local scale of 2 goes from 2.4 to 2. The scale is read when Run is
		/// called, so the end size is whatever the scale is at that moment.
		/// </summary>
		public IEnumerator Run() {
			yield return 0;
			var alpha = gameObject.AddComponentOnce<Alpha>();
			alpha.from = 0.0f;
			alpha.to = 1.0f;
			alpha.duration = 1.0f;
			alpha.Run();

			var scale = gameObject.AddComponentOnce<Scale>();
			scale.from = new Vector3(transform.localScale.x * 1.2f, transform.localScale.y * 1.2f, 1.0f);
			scale.to = new Vector3(transform.localScale.x, transform.localScale.y, 1.0f);
			scale.duration = 1.0f;
			scale.easeType = EaseType.easeOutQuad;
			scale.Run();
		}
	}

	public class ThanksSpecialKing : ZennoVik.Component.Sprite, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}

	public class ThanksSpecialLabel : ZennoVik.Component.Label, IBase {
		public override void Prepare() {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}
	}
}
