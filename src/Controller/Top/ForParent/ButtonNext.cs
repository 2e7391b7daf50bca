/*
 * Moves the parent screen from its first page to its second. A tap plays a pump animation, removes
 * the colliders, asks the parent container to load Page02, and logs an event.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.ForParent
{
	public class ButtonNext : ZennoVik.Component.Sprite, IBase
	{
		public ButtonNext()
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
		
		public void DidSingleTap(TapGesture gesture)
		{
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
            // Taken once, so a second tap cannot load another Page02 over the first.
            this.RemoveAllCollider();
            // This reaches the container through Root's containerTopForParent field rather than
            // the Container() helper. LoadPage02 fades out Page01 while it builds Page02.
            this.Root().containerTopForParent.LoadPage02();
            FlurryManager.logEvent("Action:ForParent:Next");
		}
	}
}
