/*
 * Sets up a game stage screen and replaces the playing stage. Prepare names the object
 * "ContainerStage", which IBaseExtensions.Container() looks up by path, and queues the atlas and
 * map background for loading. Prepare also binds Escape to the pause button and starts loading the
 * stage. Perform adds the king, pedestal, ground and menu button, then sets performed.
 * LoadNextStage waits for all queued atlases before it swaps in a new Stage.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik.Component;
using ZennoVik.UI;
using ZennoVik;
using Model;
using UnityEngine;

namespace Controller.Game.Stage {
	public class Container : ZennoVik.Component.Container, IBase {
		public Stage stage;
		public King king;
		public Pedestal pedestal;
		public Ground ground;
		public MenuButton menuButton;

		public override void Prepare() {
			prepareDelegate += delegate() {
				name = "ContainerStage";
				prepareAtlasList.Add("GameKingGood");
				prepareTextureList = new List<string>{
					string.Format("Background/game_{0:D2}", this.Root().currentMapNumber)
				};
				transform.localPosition = Vector3.zero;
				transform.localScale = Vector3.one;

				// Escape does nothing while the curtain is not open. Otherwise it acts as a tap on
				// the pause button. The menu button is only created in Perform, so the handler
				// relies on Perform having run.
				this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, delegate() {
					if (!this.Root().containerGameCurtain.isOpend) {
						return true;
					}

					menuButton.menuButtonPause.DidSingleTap(null);
					return true;
				});

				this.Instantiate<BackGround>();

				LoadStage();
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// Creates the king, pedestal, ground and menu button after the base Perform. The king's
		/// setting is copied from Root, and the menu button is anchored to the top right.
		/// </summary>
		public override IEnumerator Perform() {
			yield return StartCoroutine(base.Perform());

			king = this.Instantiate<King>();
			king.setting = this.Root().gameKingSetting;

			pedestal = this.Instantiate<Pedestal>();
			ground = this.Instantiate<Ground>();

			menuButton = this.Instantiate<MenuButton>(Anchor.Side.TopRight);

			performed = true;
		}

		/// <summary>
		/// Can be called again later. Each call starts a new load that replaces the current stage.
		/// </summary>
		public void LoadStage() {
			StartCoroutine("LoadNextStage");
		}

		/// <summary>
		/// Waits one frame, then polls each frame until every atlas in prepareAtlasList is ready.
		/// Any existing stage is destroyed before a new one is created and given Root's current
		/// stage setting.
		/// </summary>
		private IEnumerator LoadNextStage() {
			yield return 0;
			for (;!ZennoVik.ResourceLoader.instance.IsReadyAtlases(prepareAtlasList);) {
				yield return 0;
			}

			if (null != stage) {
				Object.Destroy(stage.gameObject);
			}
			
			stage = this.Instantiate<Stage>(Anchor.Side.MiddleCenter);
			stage.setting = this.Root().stageSetting;
		}
	}
}
