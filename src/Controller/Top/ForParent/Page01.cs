/*
 * The first parent page. When performed, it adds its text, back and agreement buttons, has the
 * container add a home button, slides itself to y = 0 over 0.5 s, and logs a view event.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.ForParent
{
    public class Page01 : ZennoVik.Component.Rect, IBase
    {
        public Page01()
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
            Instantiate<Text01>();
            Instantiate<ButtonBack>();
            Instantiate<ButtonAgreement>();
            // The home button is created on the container found by the fixed scene path, not on
            // this page.
            this.Container().Instantiate<ButtonHome>();
            MoveToY(0f, 0.5f);
            FlurryManager.logEvent("View:ForParent:01");
        }

        /// <summary>
        /// Started by name from Container.LoadPage02. It starts a 0.5 s fade and ends at once,
        /// without waiting for the fade to finish.
        /// </summary>
        public IEnumerator Hide()
        {
            FadeOut(0.5f);
            yield break;
        }
    }
}
