/*
 * A top-screen button that opens help. A tap plays a pump animation, calls ShowHelp through Root,
 * and logs an event.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Component.Anchor;
using ZennoVik;
using ZennoVik.Tween;

namespace Controller.Top.Main
{
	public class ButtonHelp : ZennoVik.Component.Sprite, IBase
	{
		public ButtonHelp()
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
		/// Nothing here removes the collider, so each tap calls ShowHelp again.
		/// </summary>
		public void DidSingleTap(TapGesture gesture)
		{
            this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
			this.Root().ShowHelp();
            FlurryManager.logEvent("Action:Top:Help");
		}
	}
}
