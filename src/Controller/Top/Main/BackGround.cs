/*
 * A background texture for the top screen. Its prepare delegate always succeeds and it adds
 * nothing to the base Perform.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.Main
{
	public class BackGround : ZennoVik.Component.Texture, IBase
	{
		public BackGround()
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
