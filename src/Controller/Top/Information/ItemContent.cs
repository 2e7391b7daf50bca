/*
 * One announcement's tappable image. Prepare copies the app URL, the web URL and the image from
 * its Item's announcement dictionary. A tap plays a pump animation, logs an event, and opens the
 * link only from the ChildLock callback.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.Information
{
	public class ItemContent : ZennoVik.Component.Texture, IBase
	{
		
		private string urlNormal;
		private string urlFailover;
		
		public Item item;
		
		public ItemContent()
		{
		}
		
		override public void Prepare()
		{
			this.prepareDelegate += () =>
			{
				// item must be set before this delegate runs. Otherwise it returns false and
				// leaves both URLs and dataURI unset.
				if(this.item == null)
				{
					return false;
				}
				
				// Each value is cast to string, so a non-string entry in the dictionary makes the
				// delegate throw.
				this.urlNormal = (string)this.item.annoucement["url_app"];
				this.urlFailover = (string)this.item.annoucement["url_web"];
				this.dataURI = (string)this.item.annoucement["image"];
			
				return true;
			};
			
			base.Prepare();
		}
		
		override public IEnumerator Perform()
		{
            yield return StartCoroutine(base.Perform());
		}
		
		public void DidSingleTap(TapGesture tap)
		{
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
			FlurryManager.logEvent("ChildLock:Information");
			ZennoVik.Utility.UI.ChildLock(() =>
			{
				// Both addresses are passed to OpenURL, which decides which one is opened.
				ZennoVik.Utility.Application.OpenURL(this.urlNormal, this.urlFailover);
			});
		}
	}
}
