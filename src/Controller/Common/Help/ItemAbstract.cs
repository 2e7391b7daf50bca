namespace Controller.Common.Help {
	/// <summary>
	/// アイテムベース
	/// </summary>
	public abstract class ItemAbstract : ZennoVik.Component.Rect, IBase {
	// ------------------------------------------------------- field

		/// <summary>インデックス</summary>
		public int index = -1;
	}
}
