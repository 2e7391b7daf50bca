using UnityEngine;

namespace ZennoVik.Component.Anchor
{
	/// <summary>
	/// The nine points of the screen a container offers as parents for its children.
	/// </summary>
	public enum Side
	{
		TopLeft,
		TopCenter,
		TopRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		BottomLeft,
		BottomCenter,
		BottomRight,
	}

	/// <summary>
	/// An anchor object of a container, placed at its side of the 2048 x 1536 screen (centred at
	/// 0,0). Children created for that side are parented to it, so their positions are relative
	/// to the screen edge or corner.
	/// </summary>
	public class AnchorPoint : MonoBehaviour
	{
		public const float ScreenWidth = 2048f;
		public const float ScreenHeight = 1536f;

		public Side side;

		/// <summary>
		/// The local position of a side inside its container, e.g. TopLeft is (-1024, 768).
		/// </summary>
		public static Vector3 PositionOf(Side side)
		{
			int column = (int)side % 3;
			int row = (int)side / 3;
			return new Vector3((column - 1) * ScreenWidth / 2f, (1 - row) * ScreenHeight / 2f, 0f);
		}
	}
}
