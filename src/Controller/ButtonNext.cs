/*
 * Button that moves the game on from the map after a stage. It appears shrunk to 75% of its size
 * and fades in. When the fade completes, it gets a collider and starts a ping-pong scale back
 * toward its original size. Pressing stops the pulse and enlarges the button to 110%, and
 * releasing restores the original scale. A tap is allowed once through the container's
 * isStageSelected flag; it removes the collider, plays a sound and, after one second, routes to
 * the menu, an epilogue, an intermission or the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik;
using ZennoVik.Utility;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class ButtonNext : Sprite, IBase
			{
				/// <summary>
				/// Captured in Perform; every later scale is a multiple of it.
				/// </summary>
				private UnityEngine.Vector3 originalScale;

				public ButtonNext() {}

				public override void Prepare()
				{
					prepareDelegate +=
						() =>
					{
						return true;
					};

					base.Prepare();
				}

				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());

					originalScale = scale;
					// For example, an original scale of (2, 2, 1) becomes (1.5, 1.5, 1); z is
					// always set to 1.
					scale = new UnityEngine.Vector3(originalScale.x * 0.75f, originalScale.y * 0.75f, 1.0f);

					Alpha alpha = gameObject.AddComponentOnce<Alpha>();

					alpha.from = 0.0f;
					alpha.to = 1.0f;

					alpha.duration = 0.5f;

					// The callback is found by method name, so renaming OnFinishTweenAlpha breaks
					// it.
					alpha.onCompleteCallbackName = "OnFinishTweenAlpha";

					alpha.Run();
				}

				public void OnFinishTweenAlpha()
				{
					// The collider is added only after the fade, so the button takes no taps while
					// it is still fading in.
					gameObject.AddComponentOnce<UnityEngine.BoxCollider2D>();

					gameObject.RemoveComponent<Alpha>();
					gameObject.RemoveComponent<iTween>();

					ZennoVik.Tween.Scale tween = gameObject.AddComponentOnce<ZennoVik.Tween.Scale>();

					tween.to = originalScale;

					tween.duration = 0.5f;
					tween.easeType = EaseType.easeInOutSine;
					// Ping-pongs between the shrunk 75% scale it starts from and originalScale.
					tween.loopType = LoopType.pingPong;

					tween.Run();
				}

				public void DidFingerDown(FingerDownEvent ev)
				{
					// The pulse is stopped first so that it cannot overwrite the enlarged scale
					// set below.
					gameObject.RemoveComponent<ZennoVik.Tween.Scale>();
					gameObject.RemoveComponent<iTween>();

					scale = new UnityEngine.Vector3(originalScale.x * 1.1f, originalScale.y * 1.1f, 1.0f);
				}

				public void DidFingerUp(FingerUpEvent ev)
				{
					// Releasing does not restart the pulse.
					scale = originalScale;
				}

				public void DidSingleTap(TapGesture gesture)
				{
					// The flag lives on the map container and is not reset here, so later taps on
					// this or any other button checking it are ignored.
					if(true == this.Container().isStageSelected)
					{
						return;
					}
					
					this.Container().isStageSelected = true;

					FlurryManager.logEvent("Action:Map:Seal:Next");

					// Removing the collider blocks further touches.
					gameObject.RemoveComponent<UnityEngine.BoxCollider2D>();

					sequence.InitOrLoad("StageSelect")
					.Add(()=>
					{
						ResourceLoader.instance.PlaySE("menu_select_ok");
					})
					.Wait(1.0f)
					.Add(()=>
					{
						// Stage 51 returns straight to the main menu.
						if(51 == this.Root().clearedStageNumber)
						{
							this.Root().ShowWaitTexture();
							this.Root().HideCurtain();
							this.Root().ToggleContainer<Controller.Menu.Main.Container, Container>(true, false);
						}
						else
						{
							// Clearing the last stage of the current map's range ("to") shows the
							// epilogue. Otherwise, an intermission picture registered for the
							// cleared stage is shown; failing both, play goes to the next stage.
							if(this.Root().clearedStageNumber == this.Root().mapStageRelationSetting.rangeDictionary[this.Root().currentMapNumber]["to"])
							{
								this.Root().ToggleMapToPicture(Controller.Game.Picture.Container.Type.Epilogue);
							}
							else if(true == this.Root().gamePictureSetting.intermissionPictureSettingListDictionaryDictionary[this.Root().currentMapNumber].ContainsKey(this.Root().clearedStageNumber))
							{
								this.Root().ToggleMapToPicture(Controller.Game.Picture.Container.Type.Intermission);
							}
							else
							{
								this.Root().ToggleMapToStage();
							}
						}
					})
					.Run();
				}
			}
		}
	}
}
