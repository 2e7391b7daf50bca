/*
 * Header bar for the advertisement screen. It adds its background sprite after the base Perform
 * and then yields for one more frame.
 */
using System.Collections;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Advertise
{
    public class Header : ZennoVik.Component.Base , IBase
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

			Instantiate<HeaderBackground> ();
            yield return 0;

		}
	}
}
