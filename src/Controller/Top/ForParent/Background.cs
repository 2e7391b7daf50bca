/*
 * Background sprite for the for-parent screen. Its Perform only runs the base Perform, and it adds
 * no settings of its own.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.ForParent
{
    public class Background : ZennoVik.Component.Sprite , IBase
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
