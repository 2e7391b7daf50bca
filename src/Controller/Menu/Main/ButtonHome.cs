/*
 * Home button on the map menu. Tapping it logs an analytics event and returns to the main screen.
 */
using ZennoVik;
using ZennoVik.Component;
using System;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class ButtonHome : ZennoVik.Component.Sprite, IBase
    {
        public ButtonHome()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                // Subtracting the anchor's local x and y cancels the anchor's offset. This fixes
                // the button at (-1000, 490), 10 units in front, whatever anchor it is placed
                // under.
                position = new Vector3(-1000f - targetAnchor.transform.localPosition.x, 490f - targetAnchor.transform.localPosition.y, -10f);
                return true;
            };
            base.Prepare();
        }
        public void DidSingleTap(TapGesture gesture)
        {
            PumpOnce();
            FlurryManager.logEvent("Action:Menu:Home");
            this.Root().ShowMainFromMenu();
        }
    }
}
