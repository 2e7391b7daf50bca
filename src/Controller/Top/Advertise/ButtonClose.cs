/*
 * Close button for the advertisement screen. Pressing it shows the active image and sliding off
 * restores the normal one. A tap calls the advertisement container's Hide, which slides the screen
 * out.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using ZennoVik.Tween;
using iTween=ZennoVik.Tween.iTween;

namespace Controller.Top.Advertise
{
    public class ButtonClose : ZennoVik.Component.Sprite , IBase
    {

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

		public void DidFingerDown (FingerDownEvent ev)
		{
			imageName = "button_active";
		}

		public void DidFingerHover (FingerHoverEvent ev)
		{
			if (ev.Phase == FingerHoverPhase.Exit) {
				imageName = "button_normal";
			}
		}

        public void DidSingleTap(TapGesture gesture)
        {
            PumpOnce();
			this.Container ().Hide ();
        }
    }
}
