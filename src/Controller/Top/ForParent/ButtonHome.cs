/*
 * A home button that becomes visible and tappable half a second after it is performed, and that
 * closes the parent screen when tapped.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.ForParent
{
	public class ButtonHome : ZennoVik.Component.Sprite, IBase
	{
		public ButtonHome()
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

			// Alpha goes to 1 and the BoxCollider2D is added in the same step, after a 0.5 s wait.
			// Until then the button cannot be seen and has no collider to hit.
			this.sequence.Init("Init").Wait(0.5f).Add(() =>
            {
                this.alpha = 1;
                this.AddBoxCollider2D();
            }).Run();
		}
		
		public void DidSingleTap(TapGesture gesture)
		{
			this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
            this.Root().HideForParent();
            FlurryManager.logEvent("Action:ForParent:Home");
		}
    }
}
