/*
 * Help button for the one picture page where Picture.Load sets waitForUserAction. After base
 * Perform it shrinks to 95 percent, waits 11 seconds and fades in over half a second. It then
 * becomes tappable and pulses between 95 percent and its first scale. A press grows it to 110
 * percent and leaving the hover restores it; a tap clears waitForUserAction so the prologue goes
 * on, then destroys the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using Model;
using Controller.Game.Stage;

namespace Controller.Game.Picture
{
	public class ButtonHelp : ZennoVik.Component.Sprite, IBase
	{
		public Picture picture;
		private Vector3 originalScale;
		
		public override void Prepare()
		{
			this.prepareDelegate +=	() =>
			{
				return true;
			};
			
			base.Prepare();
		}
		
		public override IEnumerator Perform()
		{
            yield return StartCoroutine(base.Perform());
            
            // originalScale is read after the base Perform, and every later scale change is
            // measured from it.
            this.originalScale = this.scale;
            this.scale = new Vector3(this.originalScale.x * 0.95F, this.originalScale.y * 0.95F, 1);
            
            {
                Alpha tween = this.gameObject.AddComponentOnce<Alpha>();
                tween.to = 1.0f;
                tween.duration = 0.5f;
                tween.delay = 11.0f; // 終わりの画像＝11秒
                // The callback is given as a string, so it must keep matching the method name
                // OnFinishTweenAlpha.
                tween.onCompleteCallbackName = "OnFinishTweenAlpha";
                tween.Run();
            }
            
		}
		
		public void OnFinishTweenAlpha()
		{
            // The collider is added only now, so the button can be tapped only once it has faded
            // in.
            this.gameObject.AddComponentOnce<BoxCollider2D>();
            this.gameObject.RemoveComponent<Alpha>();
            this.gameObject.RemoveComponent<iTween>();
            {
                Scale tween = this.gameObject.AddComponentOnce<Scale>();
                // The tween starts from the 95 percent scale and heads to originalScale, so the
                // ping-pong runs between the two.
                tween.to = this.originalScale;
                tween.duration = 1.0f;
                tween.easeType = EaseType.easeInOutSine;
                tween.loopType = LoopType.pingPong;
    	        tween.Run();
            }
		}

		public void DidFingerDown(FingerDownEvent ev) {
		    // Stopping the pulse first keeps it from overwriting the 110 percent press scale.
		    this.gameObject.RemoveComponent<Scale>();
            this.gameObject.RemoveComponent<iTween>();
            this.scale = new Vector3(this.originalScale.x * 1.1F, this.originalScale.y * 1.1F, 1);
		}

		public void DidSingleTap(TapGesture gesture)
        {
            FlurryManager.logEvent("Action:Picture:Help");
            
            this.scale = this.originalScale;
            
        	ResourceLoader.instance.PlaySE("picture_help");
        	
        	// Clearing the flag lets LoadPrologue's half-second polling loop end and move to the
        	// next page.
        	this.picture.waitForUserAction = false;
        	
        	this.gameObject.RemoveComponent<BoxCollider2D>();
			GameObject.Destroy(this.gameObject);
		}
		
		public void DidFingerHover(FingerHoverEvent ev) {
            if (ev.Phase == FingerHoverPhase.Exit) {
                this.scale = this.originalScale;
            }
        }

	}
}
