/*
 * Lookup helpers for download parts, finding Root and ContainerDownload by scene path on every
 * call. A missing object makes Find return null, and the component lookup then throws.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using iTween=ZennoVik.Tween.iTween;
using Controller.Main;
using Root = Controller.Main.Root;

namespace Controller.Top.Download
{
	public static class IBaseExtensions
	{
        public static Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        public static Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerDownload").GetComponent<Container>();
        }
    }
}
