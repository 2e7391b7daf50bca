namespace Controller.Common.Help {
	using ZennoVik;
	using ZennoVik.Component;
	using ZennoVik.Tween;

	/// <summary>
	/// 閉じるボタン
	/// </summary>
	public class ItemButtonClose : ZennoVik.Component.Sprite, IBase {

		public int index = -1;

		public override void Prepare () {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		public void DidSingleTap(TapGesture gesture) {
			PumpOnce(0.25f, EaseType.easeOutBack);

			// キング
			if(null != this.Root() && null != this.Root().containerGameStage) {
				// The king is woken only when both the root and its game stage exist.
				StartCoroutine(this.Root().containerGameStage.king.LoadWake());
				// The help button goes back to Opened, so the paused stage's menu can close again.
				this.Root().containerGameStage.menuButton.menuButtonHelp.state = Controller.Game.Stage.MenuButton.State.Opened;
			}

			this.Root().HideContainer<Controller.Common.Help.Container>();
		}
	}
}
