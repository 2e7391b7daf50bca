namespace Controller.Common.Help {
	using ZennoVik;
	using ZennoVik.Component;

	using System.Collections.Generic;
	using ZennoVik.Tween;

	/// <summary>
	/// アイテム
	/// </summary>
	public class Items : ZennoVik.Component.Rect, IBase {

		/// <summary>アイテム数</summary>
		public const int     ITEM_COUNT = 6;

		/// <summary>選択中のインデックス</summary>
		public int currentIndex = 0;

		/// <summary>アイテム</summary>
		public List<Item> items = new List<Item>();

		public override void Prepare () {
			prepareDelegate += delegate() {
				// 位置
				position = new UnityEngine.Vector3(0f, 0f, -110f);

				// アイテム作成
				for(int i = 0; i < ITEM_COUNT; i++) {
					// Pages get indexes 0 to ITEM_COUNT - 1, matching currentIndex and the arrows'
					// index checks.
					Item item = Instantiate<Item>();
					item.index = i;
					items.Add(item);
				}
				return true;
			};
			base.Prepare();
		}

		/// <summary>
		/// 左へ移動
		/// </summary>
		public void MoveLeft() {
			// ツイーン停止
			if(null != items[currentIndex].itemButtonMoveLeft) {
				// Stop the current page's arrows and snap them back to rest before it slides out.
				items[currentIndex].itemButtonMoveLeft.StopTween();
			}
			if(null != items[currentIndex].itemButtonMoveRight) {
				items[currentIndex].itemButtonMoveRight.StopTween();
			}

			PositionX tween	= gameObject.AddComponentOnce<PositionX>();
			tween.from		= transform.localPosition.x;
			// The strip at x -1200 * index shows that page, so this slides to the previous one, e.g.
			// from -2400 to -1200; a tap during the slide aims at the same page again.
			tween.to		= -1200 * (currentIndex - 1);
			tween.duration	= 0.5f;
			tween.easeType	= EaseType.easeOutBack;
			tween.onCompleteCallback = delegate() {
				// The index changes only once the slide ends, then the new page's arrows start
				// bouncing.
				currentIndex--;
				// ツイーン開始
				if(null != items[currentIndex].itemButtonMoveLeft) {
					items[currentIndex].itemButtonMoveLeft.StartTween();
				}
				if(null != items[currentIndex].itemButtonMoveRight) {
					items[currentIndex].itemButtonMoveRight.StartTween();
				}
			};
			tween.Run();
		}

		/// <summary>
		/// 右へ移動
		/// </summary>
		public void MoveRight() {
			// ツイーン停止
			if(null != items[currentIndex].itemButtonMoveLeft) {
				items[currentIndex].itemButtonMoveLeft.StopTween();
			}
			if(null != items[currentIndex].itemButtonMoveRight) {
				items[currentIndex].itemButtonMoveRight.StopTween();
			}

			PositionX tween	= gameObject.AddComponentOnce<PositionX>();
			tween.from		= transform.localPosition.x;
			// Slides to the next page, e.g. from x 0 to -1200, whatever the strip's place mid-slide.
			tween.to		= -1200 * (currentIndex + 1);
			tween.duration	= 0.5f;
			tween.easeType	= EaseType.easeOutBack;
			tween.onCompleteCallback = delegate() {
				currentIndex++;
				// ツイーン開始
				if(null != items[currentIndex].itemButtonMoveLeft) {
					items[currentIndex].itemButtonMoveLeft.StartTween();
				}
				if(null != items[currentIndex].itemButtonMoveRight) {
					items[currentIndex].itemButtonMoveRight.StartTween();
				}
			};
			tween.Run();
		}
	}
}
