/*
 * The close button of the information screen. Show fades it in and then makes it tappable, Hide
 * makes it untappable and fades it out, and a tap closes the whole information container through
 * Root.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Top.Information
{
	public class ButtonClose : ZennoVik.Component.Sprite, IBase
	{
		public ButtonClose()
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

        public void Show()
        {
            // The fade takes 0.25 s and the collider is added only after the 0.3 s wait, so the
            // button cannot be tapped while it is still fading in.
            this.sequence.InitOrLoad("Show").Add(() => {
                this.FadeIn(0.25f);
            }).Wait(0.3f).Add(() => {
                this.AddBoxCollider2D();
                // The collider is doubled after it is added, so a 40 by 40 box becomes 80 by 80.
                // This gives a larger touch area than the sprite.
                this.boxColliderSize *= 2;
            }).Run();
        }

        public void Hide()
        {
            this.RemoveAllCollider();
            this.FadeOut(0.25f);
        }

        public void DidSingleTap(TapGesture tap)
        {
            this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
			this.Root().HideContainer<Container>();
		}
	}
}
