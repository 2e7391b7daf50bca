/*
 * Lookup helpers for advertisement parts. Each call finds Root or ContainerAdvertise by scene
 * path. If the object is missing, Find returns null and the GetComponent call throws.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using iTween=ZennoVik.Tween.iTween;
using Controller.Main;
using Root = Controller.Main.Root;

namespace Controller.Top.Advertise
{
	public static class IBaseExtensions
	{
        public static Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        public static Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerAdvertise").GetComponent<Container>();
        }
    }
}
