/*
 * Extension lookups for IBase components in this namespace. On every call, they find fixed scene
 * objects by path and return their components, without using the receiver.
 */
using ZennoVik.Component;
using Controller.Main;
using UnityEngine;
using Root = Controller.Main.Root;

namespace Controller.Top.ForParent
{
	static public class IBaseExtensions
	{
        static public Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        static public Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerForParent").GetComponent<Container>();
        }
	}
}
