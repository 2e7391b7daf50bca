/*
 * Lookup helpers for menu parts. Each call searches the scene by path for Root or the main menu
 * container and returns its component.
 */
using UnityEngine;
using Controller.Main;

namespace Controller.Menu.Main
{
	public static class IBaseExtensions
	{
        public static Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        public static Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerMain").GetComponent<Container>();
        }
    }
}
