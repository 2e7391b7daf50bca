/*
 * Sprite behind the download progress bar. It waits on its base Perform and has no behaviour of
 * its own.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class ProgressBackground : ZennoVik.Component.Sprite , IBase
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
