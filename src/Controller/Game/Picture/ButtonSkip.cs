/*
 * Skip button that waits one second, fades in over half a second and gets its collider only then.
 * A tap runs SkipPicture: it closes the curtain and waits 1.5 seconds, hides the picture and shows
 * the stage. One second later it starts the stage music, opens the curtain and destroys the
 * picture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using Model;
using Controller.Menu.Main;

namespace Controller.Game.Picture
{
	public class ButtonSkip : ZennoVik.Component.Sprite, IBase
	{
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
            	
            {
                Alpha tween = this.gameObject.AddComponentOnce<Alpha>();
                tween.to = 1.0f;
                tween.duration = 0.5f;
                tween.delay = 1.0f;
                tween.onCompleteCallback = delegate() {
                    this.gameObject.AddComponentOnce<BoxCollider2D>();
                };
                tween.Run();
            }
		}

		public void DidSingleTap(TapGesture gesture)
        {
            PumpOnce();
            
			// Started by name, so the string must match SkipPicture.
			StartCoroutine("SkipPicture");
			
		}
		
		IEnumerator SkipPicture()
		{
			this.Root().containerGameCurtain.Close();
			yield return new WaitForSeconds(1.5F);
			this.Root().HidePicture();
			this.Root().ShowStageFromPicture();
			yield return new WaitForSeconds(1.0F);
			this.Root().PlayStageBGM();
			this.Root().containerGameCurtain.Open();
			this.Root().DestroyPicture();
		}
	}
}
