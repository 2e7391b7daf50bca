/*
 * Sprite drawn as the advertisement header's background, using only what its base Sprite sets up.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Advertise
{
    public class HeaderBackground : ZennoVik.Component.Sprite , IBase
    {
        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

	}
}
