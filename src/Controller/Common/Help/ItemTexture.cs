/*
 * Loads a help image; an index left at -1 becomes a random 0 to 5, then e.g. index 2 gives the
 * name "Common/Help/03".
 */
namespace Controller.Common.Help {
	using ZennoVik;
	using ZennoVik.Component;
	using UnityEngine;

	/// <summary>
	/// 画像
	/// </summary>
	public class ItemTexture : ZennoVik.Component.Texture, IBase {

		public int index = -1;

		public override void Prepare () {
			prepareDelegate += delegate() {
				// ランダム
				if(-1 == index) {
					index = Random.Range(0, 6);
				}

				// テクスチャをセットする
				imageName = string.Format("Common/Help/{0:D2}", index + 1);
				return true;
			};
			base.Prepare();
		}
	}
}
