/*
 * A texture for the first parent page's text, created by Page01. Its prepare delegate always
 * succeeds and it adds nothing to the base Perform.
 */
using UnityEngine;
using System.Collections;
using ZennoVik.Utility;
using ZennoVik.Component;

namespace Controller.Top.ForParent
{
	public class Text01 : ZennoVik.Component.Texture, IBase
	{
		public Text01()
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
