/*
 * The background texture of the information screen. Its single-tap, finger-down, finger-move and
 * finger-up handlers all have empty bodies, so those gestures on it cause no action.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.Information
{
	public class Background : ZennoVik.Component.Texture, IBase
	{
		public Background()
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
		
		public void DidSingleTap(TapGesture tap)
		{
    	}
		
		public void DidFingerDown(FingerDownEvent ev)
		{
    	}
	    
		public void DidFingerMove(FingerMotionEvent ev)
		{
	    }
	    
		public void DidFingerUp(FingerUpEvent ev)
		{
    	}
	}
}
