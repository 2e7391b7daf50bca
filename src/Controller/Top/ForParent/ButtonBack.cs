/*
 * A back button on the first parent page. A single tap plays a pump animation, hides the whole
 * parent screen through Root, and logs an event.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.ForParent
{
	public class ButtonBack : ZennoVik.Component.Sprite, IBase
	{
		public ButtonBack()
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
		
		/// <summary>
		/// Nothing here removes the collider, so each tap calls HideForParent again.
		/// </summary>
		public void DidSingleTap(TapGesture gesture)
		{
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
            this.Root().HideForParent();
            FlurryManager.logEvent("Action:ForParent:Home");
		}
	}
}
