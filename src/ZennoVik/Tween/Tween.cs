using UnityEngine;
using ZennoVik.UI;

namespace ZennoVik.Tween
{
	/// <summary>
	/// Value type.
	/// </summary>
	public enum ValueType
	{
		/// <summary>
		/// The float.
		/// </summary>
		Float = 1,

		/// <summary>
		/// The vector3.
		/// </summary>
		Vector3 = 2
	}

	/// <summary>
	/// Loop type.
	/// </summary>
	public enum LoopType
	{
		/// <summary>
		/// The none.
		/// </summary>
		none = 0,

		/// <summary>
		/// The loop.
		/// </summary>
		loop,

		/// <summary>
		/// The ping pong.
		/// </summary>
		pingPong,
	}

	/// <summary>
	/// On update callback.
	/// </summary>
	public delegate void OnUpdateCallback();

	/// <summary>
	/// On complete callback.
	/// </summary>
	public delegate void OnCompleteCallback();
}
