/*
 * A button that fades from 0 to 1 over one second and gets its collider only when the fade ends,
 * so it cannot be tapped while fading. A tap pumps it, logs an event and starts LoadMenu. LoadMenu
 * plays the confirm sound, waits one second, closes the game curtain, waits 1.5 seconds, then
 * switches from the picture container to the main menu container.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

using Model;
using Controller.Menu.Main;
using Controller.Game.Stage;

namespace Controller.Game.Picture
{
	public class ButtonNext : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			this.prepareDelegate +=	() =>
			{
                Alpha tween = this.gameObject.AddComponentOnce<Alpha>();
                tween.from = 0.0f;
                tween.to = 1.0f;
                tween.duration = 1.0f;
                tween.onCompleteCallback = delegate() {
                    this.gameObject.AddComponentOnce<BoxCollider2D>();
                };
                tween.Run();
			
				return true;
			};
			
			base.Prepare();
		}

		public void DidSingleTap(TapGesture gesture)
        {
            PumpOnce();
			
            FlurryManager.logEvent("Action:Picture:Next");
            
			// The coroutine is started by name, so the string must match LoadMenu.
			StartCoroutine("LoadMenu");
		}
		
		IEnumerator LoadMenu()
		{
        	ResourceLoader.instance.PlaySE("menu_select_ok");
			yield return new WaitForSeconds(1.0F);
			this.Root().containerGameCurtain.Close();
			yield return new WaitForSeconds(1.5F);
			this.Root().ToggleContainer<Controller.Menu.Main.Container, Controller.Game.Picture.Container>(true, false);
		}
	}
}
