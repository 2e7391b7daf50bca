/*
 * The right arrow of the information screen, mirroring the left one. Show and Hide fade it and
 * toggle its collider, and a tap asks the container's items to move right. While performed, it
 * runs a motion sequence that nudges the button outward and back when it is visible, and pins it
 * at x = 500 while it is mostly faded out.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.Information
{
	public class ButtonMoveRight : ZennoVik.Component.Sprite, IBase
	{
		public ButtonMoveRight()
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

            this.sequence.InitOrLoad("WaitMotion", true).Add(() =>
            {
                // Alpha below 0.5 counts as hidden. For example, alpha 0.3 sets x straight to 500
                // with no tween, while alpha 1 tweens to 550 over 0.25 s, 50 units further right.
                if (this.sprite.alpha < 0.5f)
                {
                    this.position = new Vector3(500, this.position.y, this.position.z);
                }
                else
                {
                    this.MoveToX(550, 0.25f, ZennoVik.Tween.EaseType.easeInOutSine);
                }
            }).Wait(0.3f).Add(() =>
            {
                if (this.sprite.alpha < 0.5f)
                {
                    this.position = new Vector3(500, this.position.y, this.position.z);
                }
                else
                {
                    // The second step returns to 500, so each pass of the sequence ends at the
                    // rest position. Each 0.3 s wait is longer than its 0.25 s tween, so one move
                    // finishes before the next starts.
                    this.MoveToX(500, 0.25f, ZennoVik.Tween.EaseType.easeInOutSine);
                }
            }).Wait(0.3f).Run();
		}

        public void Show()
        {
            // The fade takes 0.25 s and the collider is added only after the 0.3 s wait, so there
            // is no tapping mid-fade.
            this.sequence.InitOrLoad("Show").Add(() => {
                this.FadeIn(0.25f);
            }).Wait(0.3f).Add(() => {
                this.AddBoxCollider2D();
            }).Run();
        }

        public void Hide()
        {
			// The collider is removed before the fade starts, so the arrow stops taking taps at
			// once.
			this.RemoveAllCollider();
            this.FadeOut(0.25f);
        }

        public void DidSingleTap(TapGesture tap)
        {
            this.PumpOnce(0.25f, ZennoVik.Tween.EaseType.easeOutBack, 0.5f, ZennoVik.Tween.EaseType.easeOutBack, 0f);
            this.Container().items.MoveRight();
        }
	}
}
