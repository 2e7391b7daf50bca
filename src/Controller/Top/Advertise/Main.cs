/*
 * Drives the native web view for the advertisement. Show installs the view, sets its margins,
 * loads the page and shows it. Hide hides the view and blanks it.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using iTween=ZennoVik.Tween.iTween;

namespace Controller.Top.Advertise
{
    public class Main : ZennoVik.Component.Base , IBase
    {
        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

        public void Show()
        {
            WebMediator.Install();
            WebMediator.SetMargin ( 0, 140, 0, 0);
            // The path is passed as a format argument, not as part of the format string, so its
            // {locale} text stays literally in the URL.
            WebMediator.LoadUrl ( StringExtension.Sprintf("{0}://{1}{2}", ConstantBase.WEBVIEW_PROTOCOL, ConstantBase.WEBVIEW_BASE_DOMAIN, "/{locale}/common/advertisement/static" ));
			WebMediator.Show ();
        }

        public void Hide()
        {
            WebMediator.Hide ();
            // Loading about:blank after hiding drops the page, so the next Show loads it again
            // from the start.
            WebMediator.LoadUrl ("about:blank");
        }
	}
}
