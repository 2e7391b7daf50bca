/*
 * The pause button toggles the stage between running and paused. A tap opens or closes the sliding
 * menu and stops or restarts the progress, the mino conveyor, the king's random animation and the
 * stage itself. On finger-up it cancels any mino being dragged.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
	public class MenuButtonPause : ZennoVik.Component.Sprite, IBase
	{
		/// <summary>
		/// When false, DidSingleTap returns before the pump effect.
		/// </summary>
		public bool    tapEnabled = true;

		public override void Prepare()
		{
			prepareDelegate += () =>
			{
				this.position  = new Vector3(-120, -95, -20);
				this.depth     = 3;

				this.atlasName = "Button";
				this.imageName = "btn_game_wait";

				return true;
			}
			;
			
			base.Prepare();
		}
		
		public void DidSingleTap(TapGesture gesture)
		{
			if(false == tapEnabled)
			{
				return;
			}
			
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f,  ZennoVik.Tween.EaseType.easeOutBack, 0);

			// Only a fully opened or fully closed menu is acted on; a tap while the buttons slide
			// falls through both branches and does nothing beyond the pump.
			if(this.transform.parent.gameObject.GetComponent<MenuButton>().isOpened)
			{
				this.transform.parent.gameObject.GetComponent<MenuButton>().MenuClose();

				if(null != this.Root().containerGameStage.stage.progress)
				{
					this.Root().containerGameStage.stage.progress.ProgressStart();
				}

				this.Root().containerGameStage.stage.stageMinoConveyor.StartConvey();

				this.Root().containerGameStage.king.StartRandomAnimation();

				this.Container().stage.PauseStage(false);

				sortingOrder = 0;
			}
			else if(this.transform.parent.gameObject.GetComponent<MenuButton>().isClosed)
			{
				this.transform.parent.gameObject.GetComponent<MenuButton>().MenuOpen();

				if(null != this.Root().containerGameStage.stage.progress)
				{
					this.Root().containerGameStage.stage.progress.ProgressStop();
				}

				this.Root().containerGameStage.stage.stageMinoConveyor.StopConvey();

				this.Root().containerGameStage.king.StopRandomAnimation();

				this.Container().stage.PauseStage(true);

				// Sorting order 1 keeps the pause button above the opened menu until the menu
				// closes again.
				sortingOrder = 1;
			}
		}

		public void DidFingerUp()
		{
			// ミノをドラッグしていたらキャンセル
			if(null != this.Container().stage.selectedMino)
			{
				this.Container().stage.selectedMino.DidDropIncorrectMino();
			}
		}
	}//class
}//namespace
