/*
 * A banner texture for the top screen. Its prepare delegate always succeeds and it adds nothing to
 * the base Prepare and Perform.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik;

namespace Controller.Top.Main
{
	public class BannerImage : ZennoVik.Component.Texture, IBase
	{
		public BannerImage()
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
	}
}
