/*
 * Container for the time-limit bar: Perform builds the base sprite and the clipped fill, and
 * ProgressStart and ProgressStop show or hide the bar while switching the fill's countdown on or
 * off.
 */
using ZennoVik.Component;
using System;
using System.Collections;
using UnityEngine;

namespace Controller.Game.Stage
{
    public class Progress : ZennoVik.Component.Rect, IBase
	{
		public ProgressClip progressClip;
		
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(-650f, 550f, -20f);
				scale = Vector3.one;
				return true;
			};
			
			base.Prepare();
		}
		
		public override IEnumerator Perform ()
		{
			yield return StartCoroutine(base.Perform());
			Instantiate<ProgressBase>();
			// progressClip stays null until Perform reaches this line, so ProgressStart and
			// ProgressStop must not be called before then.
			progressClip = Instantiate<ProgressClip>();
			yield break;
		}
		
		public void ProgressStart()
		{
			alpha = 1f;
			progressClip.isProgress = true;
		}
		
		public void ProgressStop()
		{
			alpha = 0f;
			progressClip.isProgress = false;
		}
	}

}
