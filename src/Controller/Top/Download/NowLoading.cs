/*
 * Now-loading sprite on the download screen, relying entirely on its base Sprite preparation and
 * Perform.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class NowLoading : ZennoVik.Component.Sprite , IBase
    {
        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

		public override IEnumerator Perform ()
		{
			yield return StartCoroutine (base.Perform ());
		}
	}
}
