/*
 * Full-screen texture behind the advertisement page, using only its base Texture setup.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Top.Advertise
{
    public class Background : ZennoVik.Component.Texture , IBase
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
