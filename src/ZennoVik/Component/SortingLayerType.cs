using UnityEngine;

namespace ZennoVik.Component
{
	/// <summary>
	/// Sorting layer type.
	/// </summary>
	public enum SortingLayerType
	{
		/// <summary>
		/// The farthest layer.
		/// </summary>
		Farthest = 0,

		/// <summary>
		/// The farther layer.
		/// </summary>
		Farther = 1,

		/// <summary>
		/// The default layer.
		/// </summary>
		Default = 2,

		/// <summary>
		/// The nearer layer.
		/// </summary>
		Nearer = 3,

		/// <summary>
		/// The nearest layer.
		/// </summary>
		Nearest = 4,
	}
}
