/*
 * The second parent page. When performed, it adds its text and register button, has the container
 * add a home button anchored top-left, slides itself to x = 0 over 0.5 s, and logs a view event.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.ForParent
{
    public class Page02 : ZennoVik.Component.Rect, IBase
    {
        public Page02()
        {
        }

        override public void Prepare()
        {
            this.prepareDelegate += () =>
            {
                return true;
            };

            base.Prepare();
        }

        override public IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            Instantiate<Text02>();
            Instantiate<ButtonRegister>();
            // This adds another ButtonHome to the container. Nothing in this code removes the one
            // created by Page01.
            this.Container().Instantiate<ButtonHome>(ZennoVik.Component.Anchor.Side.TopLeft);
            MoveToX(0f, 0.5f);
            FlurryManager.logEvent("View:ForParent:02");
        }
    }
}
