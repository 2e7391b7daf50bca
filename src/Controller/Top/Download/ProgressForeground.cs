/*
 * Fill sprite of the download progress bar, revealed step by step by the clipping of its parent
 * ProgressMask.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class ProgressForeground : ZennoVik.Component.Sprite , IBase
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
