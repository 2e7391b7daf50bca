using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// Layer type.
	/// </summary>
	public enum LayerType
	{
		/// <summary>
		/// The default layer.
		/// </summary>
		Default = 0,

		/// <summary>
		/// The background layer.
		/// </summary>
		Background = 1,

		/// <summary>
		/// The ground layer.
		/// </summary>
		Ground = 2,

		/// <summary>
		/// The rigidbody layer.
		/// </summary>
		Rigidbody = 3,

		/// <summary>
		/// The static layer.
		/// </summary>
		Static = 4,

		/// <summary>
		/// The screen capture layer.
		/// </summary>
		ScreenCapture = 5,
	}
}
