/*
 * Left arrow on a help page: while its page is shown it bobs sideways, and a tap asks the
 * container's Items to slide to the previous page; Items stops and restarts the bobbing around
 * each slide.
 */
namespace Controller.Common.Help {
	using ZennoVik;
	using ZennoVik.Component;

	using ZennoVik.Tween;

	/// <summary>
	/// 左へ移動するボタン
	/// </summary>
	public class ItemButtonMoveLeft : ZennoVik.Component.Sprite, IBase {

		public int index = -1;

		public override void Prepare () {
			prepareDelegate += delegate() {
				return true;
			};
			base.Prepare();
		}

		public void StartTween() {
			// Resetting first makes the target relative to the rest spot, so the arrow ping-pongs
			// between x -360 and -410.
			position = new UnityEngine.Vector3(-360f, 0f, -15f);

			PositionX tween = gameObject.AddComponentOnce<PositionX>();
			tween.to      = position.x - 50;
			tween.loopType= LoopType.pingPong;
			tween.easeType= EaseType.easeInOutQuad;
			tween.Run();
		}

		public void StopTween() {
			// The tween may stop mid-swing, so the arrow is put back at its rest spot.
			Destroy(gameObject.GetComponent<PositionX>());
			position = new UnityEngine.Vector3(-360f, 0f, -15f);
		}

		public void DidTap(TapGesture gesture) {
			// Taps on arrows of pages not currently shown are ignored.
			if(index == this.Container().GetComponent<Common.Help.Container>().items.currentIndex) {
				this.Container().GetComponent<Common.Help.Container>().items.MoveLeft();
			}
		}
	}
}
