/*
 * Label on the download screen. It adds nothing to its base Label beyond waiting for the base
 * Perform.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Download
{
    public class Message : ZennoVik.Component.Label , IBase
    {
        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

        public override IEnumerator Perform()
		{
			yield return StartCoroutine (base.Perform ());
		}
	}
}
