/*
 * Builds one help page, placing it by its index and choosing its buttons from where it falls among
 * six pages.
 */
using Controller.Main;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Common.Help {
	public class Item : ItemAbstract {
		public ItemTexture itemTexture;
		public ItemButtonMoveLeft itemButtonMoveLeft;
		public ItemButtonMoveRight itemButtonMoveRight;
		public ItemButtonClose itemButtonClose;
		public ItemButtonBack itemButtonBack;

		public override void Prepare() {
			prepareDelegate += delegate() {
				// Pages sit 1200 units apart, so index 0 is at x 0 and index 5 is at x 6000.
				position = new Vector3(index * 1200.0f, 0.0f, 0.0f);
				itemTexture = Instantiate<ItemTexture>();
				itemTexture.index = index;
				if (index != 0) {
					itemButtonMoveLeft = Instantiate<ItemButtonMoveLeft>();
					itemButtonMoveLeft.index = index;
				}
				// The check index + 1 == 6 marks the last page, which gets a back button in place
				// of a right button, while index 0 gets no left button.
				if (index + 1 != 6) {
					itemButtonMoveRight = Instantiate<ItemButtonMoveRight>();
					itemButtonMoveRight.index = index;
				}
				itemButtonClose = Instantiate<ItemButtonClose>();
				itemButtonClose.index = index;
				if (index + 1 == 6) {
					itemButtonBack = Instantiate<ItemButtonBack>();
					itemButtonBack.index = index;
				}
				return true;
			};
			base.Prepare();
		}
	}
}
