/*
 * Map-namespace helpers that search the scene by path on every call for the root and ContainerMap.
 * If either object is missing, Find returns null and the GetComponent call throws.
 */
using UnityEngine;
using Controller.Main;

namespace Controller
{
	namespace Game
	{
		namespace Map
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
					return GameObject.Find("Root/Camera/ContainerMap").
						GetComponent<Container>();
				}
			}
		}
	}
}
