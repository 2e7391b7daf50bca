/*
 * A tappable sprite on the parent screen that opens the agreement web page. A tap logs a "Before"
 * event tagged with the current language code, then hands the rest to ChildLock, whose callback
 * logs an "After" event and opens the page.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Component.Anchor;
using ZennoVik;
using ZennoVik.UI.ChildLock;

namespace Controller.Top.ForParent
{
	public class ButtonAgreement : ZennoVik.Component.Sprite, IBase
	{
		public ButtonAgreement()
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
		}

		public void DidTap(TapGesture tap)
		{
            FlurryManager.logEvent(ZennoVik.I18N.currentLanguageCode + "_Action:Tap:ForParent:Agreement:Before");

			// The "After" event and opening the page both run inside the callback given to
			// ChildLock, so they happen only when ChildLock invokes it and never before it.
			ZennoVik.Utility.UI.ChildLock(() =>
            {
                FlurryManager.logEvent(I18N.currentLanguageCode + "_Action:Tap:ForParent:Agreement:After");
                ZennoVik.Utility.Application.OpenURL(ConstantBase.WEBPAGE_PROTOCOL + "://" + ConstantBase.WEBPAGE_BASE_DOMAIN + "/{locale}/app/code0015/agreement/Android");
            });
		}
	}
}
