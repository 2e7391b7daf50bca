/*
 * The register button on the second parent page. A tap disables it, plays a pump animation, logs
 * an event and hides the parent screen.
 */
using UnityEngine;
using System.Collections;
using ZennoVik;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.ForParent
{
	public class ButtonRegister : ZennoVik.Component.Sprite, IBase
	{
		public ButtonRegister()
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
            // The collider is removed before anything else, so no later tap can reach this button
            // while the pump and hide run.
            gameObject.RemoveComponent<UnityEngine.BoxCollider2D>();
            this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
            FlurryManager.logEvent("Action:ForParent:Register");
            this.Root().HideForParent();
		}
	}
}
