/*
 * Curtain-namespace helpers that search the scene by path on every call for the root and the
 * curtain container. If the object is missing, Find returns null and the GetComponent call throws
 * a NullReferenceException.
 */
using UnityEngine;
using Controller.Main;

namespace Controller
{
	namespace Game
	{
		namespace Curtain
		{
			public static class IBaseExtensions
			{
				public static Root Root(this IBase self)
				{
					return GameObject.Find("Root").
						GetComponent<Root>();
				}

				public static Container Container(this IBase self)
				{
					return GameObject.Find("Root/Camera/ContainerCurtain").
						GetComponent<Container>();
				}
			}
		}
	}
}
