/*
 * Menu balloon whose motion is picked by kingPattern once base Perform has finished. Pattern 1
 * fades in and rises, pattern 2 bobs up and down, and any other value leaves it still.
 */
using System.Collections;
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Menu.Main
{
	public class Balloon : ZennoVik.Component.Sprite, IBase
	{
		public int kingPattern = 0;

		public Balloon()
		{
		}
		
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					return (true);
				}
			;
			
			base.Prepare();
		}
		
		public override IEnumerator Perform()
		{
			yield return StartCoroutine(base.Perform());
			
			switch (kingPattern)
			{
					case 1:Tween01();break;
					case 2:Tween02();break;
					case 3:break;
			}
		}
		
		public void Tween01()
		{
			sequence.InitOrLoad("Tween01", true)
				.Wait(0.5f)
				.Add(()=>
			{
				FadeIn(1f, 0.5f, ZennoVik.Tween.EaseType.easeOutQuad);
				MoveToY(-170f, 2f, ZennoVik.Tween.EaseType.easeOutQuad);
			})
				.Wait(2f)
				.Add(()=>
			{
				// After the 2 s rise the balloon is reset to alpha 0 at y -220, the start point
				// for the next rise.
				alpha = 0f;
				position = new Vector3(-500f, -220f, 0f);
			})
				.Run();
		}
		
		public void Tween02()
		{
			// The balloon is shown at once, and this pattern only moves it between y -170 and y
			// -220, 2 s each way.
			alpha = 1f;
			
			sequence.InitOrLoad("Tween02", true)
				.Add(()=>
			{
				MoveToY(-170f, 2f, ZennoVik.Tween.EaseType.easeInOutQuad);
			})
				.Wait(2f)
				.Add(()=>
			{
				MoveToY(-220f, 2f, ZennoVik.Tween.EaseType.easeInOutQuad);
			})
				.Wait(2f)
				.Run();
		}
	}
}
