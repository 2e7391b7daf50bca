/*
 * Right arrow on a help page: bobs while its page is shown and, on tap, asks Items to slide to the
 * next page.
 */
namespace Controller.Common.Help {
	using ZennoVik;
	using ZennoVik.Component;

	using ZennoVik.Tween;

	/// <summary>
	/// 右へ移動するボタン
	/// </summary>
	public class ItemButtonMoveRight : ZennoVik.Component.Sprite, IBase {

		public int index = -1;

		public override void Prepare () {
			prepareDelegate += delegate() {
				// 最初だけ
				if(0 == index) {
					StartTween();
				}
				return true;
			};
			base.Prepare();
		}

		public void StartTween() {
			position = new UnityEngine.Vector3(360f, 0f, -15f);

			PositionX tween = gameObject.AddComponentOnce<PositionX>();
			// The arrow ping-pongs between x 360 and 410.
			tween.to      = position.x + 50;
			tween.loopType= LoopType.pingPong;
			tween.easeType= EaseType.easeInOutQuad;
			tween.Run();
		}

		public void StopTween() {
			// Removes the bobbing and returns the arrow to its rest spot.
			Destroy(gameObject.GetComponent<PositionX>());
			position = new UnityEngine.Vector3(360f, 0f, -15f);
		}

		public void DidTap(TapGesture gesture) {
			// Only the shown page's arrow moves the pages.
			if(index == this.Container().GetComponent<Common.Help.Container>().items.currentIndex) {
				this.Container().GetComponent<Common.Help.Container>().items.MoveRight();
			}
		}
	}
}
