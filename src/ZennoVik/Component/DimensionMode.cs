/*
 * Selects automatic, 2D or 3D handling, with values running from 1 to 3.
 */
using UnityEngine;

namespace ZennoVik.Component
{
	public enum DimensionMode
	{
		Automatic = 1,
		Unity2D = 2,
		Unity3D = 3,
	}
}
