using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Setting;
using UniRx;
using UnityEngine;
using iTween=ZennoVik.Tween.iTween;
using Controller.Main;

namespace Controller.Top.Download
{
	public static class IBaseExtensions
	{
        public static Root Root(this IBase self)
        {
            return GameObject.Find("Root").GetComponent<Root>();
        }

        /// <summary>
        /// Resolves the download container by its scene path.
        /// </summary>
        public static Container Container(this IBase self)
        {
            return GameObject.Find("Root/Camera/ContainerDownload").GetComponent<Container>();
        }
    }
}
