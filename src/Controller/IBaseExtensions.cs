/*
 * Gives the ThomasInduction components a Root() helper only; it finds the "Root" object by name on
 * each call.
 */
using UnityEngine;
using Controller.Main;

namespace Controller
{
	namespace Common
	{
		namespace ThomasInduction
		{
			public static class IBaseExtensions
			{
				public static Root Root(this IBase self)
				{
					return GameObject.Find("Root").
						GetComponent<Root>();
				}
			}
		}
	}
}
