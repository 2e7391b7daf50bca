/*
 * Extension lookups for IBase components in the information namespace. On every call, they find
 * Root and the information container by fixed scene paths, without using the receiver.
 */
using ZennoVik.Component;

using Controller.Main;
using UnityEngine;
using Root = Controller.Main.Root;

namespace Controller.Top.Information
{
	static public class IBaseExtensions
	{
        static public Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        static public Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerInformation").GetComponent<Container>();
        }
	}
}
