/*
 * Back button on the map. A tap pumps the button, logs the action, plays a sound and, after half a
 * second, leaves the map container for the main menu.
 */
using System.Collections;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class ButtonBack : Sprite, IBase
			{
				public ButtonBack() {}

				public override void Prepare()
				{
					prepareDelegate +=
						() =>
					{
						return true;
					};

					base.Prepare();
				}

				public void DidSingleTap(TapGesture gesture)
				{
					PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0.0f);

					FlurryManager.logEvent("Action:Map:Normal:Back");

					ResourceLoader.instance.PlaySE("top_button_01");

					// GotoMenu is started by its name, so renaming that method breaks this call.
					StartCoroutine("GotoMenu");
				}

				IEnumerator GotoMenu()
				{
					// The wait lets the tap animation and the sound play before the screen
					// changes.
					yield return new UnityEngine.WaitForSeconds(0.5f);

					// The wait texture is shown and the curtain hidden before the containers are
					// toggled.
					this.Root().ShowWaitTexture();
					this.Root().HideCurtain();
					this.Root().ToggleContainer<Controller.Menu.Main.Container, Container>(true, false);
				}

			}
		}
	}
}
