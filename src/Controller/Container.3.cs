/*
 * Builds the title screen. During Prepare, Container turns on two planes, sets its background
 * texture and maps the Escape key to quitting. In Perform it starts music and a voice, then
 * creates the background, titles, characters and buttons, plus a debug panel in debug builds.
 * Every element class uses the same pattern: it attaches a prepare handler before calling
 * base.Prepare, and its Perform chains base.Perform. Buttons respond to gestures by pumping,
 * logging through FlurryManager and asking the Root to show another container or the download
 * flow. IBaseExtensions lets any IBase class reach the Root and the main Container by their scene
 * paths.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using ZennoVik;
using ZennoVik.Component;

namespace Controller
{
	namespace Top
	{
		namespace Main
		{
			/// <summary>
			/// ButtonInformation
			/// </summary>
			public class ButtonInformation:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					// The handler is attached before base.Prepare is called, so it is already
					// registered when the base method runs. It does no work except return true.
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
				/// <summary>
				/// DidSingleTap
				/// </summary>
				public void DidSingleTap(TapGesture tap)
				{
					// Plays the pump feedback, records the tap through FlurryManager, then asks
					// the Root to show the information container. The numeric timing arguments are
					// passed through as they stand.
					PumpOnce(0.25f, Tween.EaseType.easeOutBack, 0.5f, Tween.EaseType.easeOutBack, 0);
					FlurryManager.logEvent("Action:Tap:Title:Information");
					this.Root().ShowContainer<Information.Container>();
				}
			}
			
			/// <summary>
			/// ButtonMenuPanel
			/// </summary>
			public class ButtonMenuPanel:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
				/// <summary>
				/// DidSingleTap
				/// </summary>
				public void DidSingleTap(TapGesture tap)
				{
					// Gives the same feedback as the information button, but opens the shared menu
					// container and logs no event.
					PumpOnce(0.25f, Tween.EaseType.easeOutBack, 0.5f, Tween.EaseType.easeOutBack, 0);
					this.Root().ShowContainer<ZennoVik.UI.Menu.Container>();
				}
			}
			
			/// <summary>
			/// ButtonStart
			/// </summary>
			public class ButtonStart:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
					
					// The delayed step is the only place that sets pump, originalScale, the
					// collider and full alpha. Until it runs, pump is still null and originalScale
					// is the zero vector, and the finger handlers below use both.
					sequence.Init("Init")
					.Wait(0.5f)
					.Add(delegate() {
						// Captures the scale at this moment as the resting size that the finger
						// handlers scale from and restore to.
						originalScale = scale;
						alpha = 1.0f;
						AddBoxCollider2D();
						pump = ZennoVik.Behaviour.Pump.AddComponentTo(this);
						return;
					})
					.Run();
				}
				/// <summary>
				/// Pump
				/// </summary>
				private ZennoVik.Behaviour.Pump pump;
				/// <summary>
				/// OriginalScale
				/// </summary>
				private Vector3 originalScale;
				/// <summary>
				/// DidFingerDown
				/// </summary>
				public void DidFingerDown(FingerDownEvent ev)
				{
					// Stops the idle pump, then enlarges x and y by 20% with z forced to 1. For an
					// originalScale of (2, 2, 1) the result is (2.4, 2.4, 1).
					pump.PumpStop();
					scale = new Vector3(originalScale.x * 1.2f, originalScale.y * 1.2f, 1.0f);
				}
				/// <summary>
				/// DidSingleTap
				/// </summary>
				public void DidSingleTap(TapGesture gesture)
				{
					// Restores the resting size through transform.localScale directly rather than
					// the scale property. It then plays the button sound, starts the download flow
					// and logs the start action.
					transform.localScale = originalScale;
					ResourceLoader.instance.PlaySE("top_button_01");
					this.Root().ShowDownload();
					FlurryManager.logEvent("Action:Top:Start");
				}
				/// <summary>
				/// DidFingerHover
				/// </summary>
				public void DidFingerHover(FingerHoverEvent ev)
				{
					// Only the Exit phase is handled: the resting size is restored and the idle
					// pump restarted, undoing what DidFingerDown changed. Other hover phases are
					// ignored.
					if (ev.Phase == FingerHoverPhase.Exit) 
					{
						scale = originalScale;
						pump.PumpStart();
					}
				}
			}
			
			/// <summary>
			/// CharacterKing
			/// </summary>
			public class CharacterKing:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
			}
			
			/// <summary>
			/// CharacterKnight
			/// </summary>
			public class CharacterKnight:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
			}
			
			/// <summary>
			/// Container
			/// </summary>
			public class Container:ZennoVik.Component.Container, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						// Turns on the PlaneRight and PlaneLeft children of the active scene's
						// first root object. Transform.Find returns null when a child is missing,
						// so a renamed child makes this line throw.
						UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()[0].transform.Find ("PlaneRight").gameObject.SetActive (true);
						UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()[0].transform.Find ("PlaneLeft").gameObject.SetActive (true);
						// The texture list is assigned inside the handler, which is attached
						// before base.Prepare is called.
						prepareTextureList = new List<string>() { "Background/top" };
						// A key-up of Escape, which Unity also reports for the Android back key,
						// quits the application. The registration is tied to this container as its
						// owner.
						this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, delegate() {
							Application.Quit();
							return true;
						});
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
					
					// Sound starts only after base.Perform has finished.
					ResourceLoader.instance.PlayBGM ("top");
					ResourceLoader.instance.PlayVoice("Top/title");
					
					// Elements are created in this order, each anchored to the named side of the
					// screen. Only ButtonStart is kept in a field.
					Instantiate<BackGround>(ZennoVik.Component.Anchor.Side.MiddleCenter);
					Instantiate<TitleMain>(ZennoVik.Component.Anchor.Side.MiddleCenter);
					Instantiate<TitleSub>(ZennoVik.Component.Anchor.Side.MiddleCenter);
					Instantiate<CharacterKing>(ZennoVik.Component.Anchor.Side.BottomCenter);
					Instantiate<CharacterKnight>(ZennoVik.Component.Anchor.Side.BottomCenter);
					
					buttonStart = Instantiate<ButtonStart>(ZennoVik.Component.Anchor.Side.MiddleCenter);
					
					Instantiate<ButtonHelp>(ZennoVik.Component.Anchor.Side.TopLeft);
					
					// Debug.isDebugBuild is true in the editor and in development builds, so
					// release builds get no debug panel.
					if (Debug.isDebugBuild)
					{
						Instantiate<DebugPanel>(ZennoVik.Component.Anchor.Side.BottomLeft);
					}

					// Adds the app link icon anchored bottom right. The offset, size and other
					// numbers are passed through as they stand.
					ZennoVik.Utility.UI.AppLink (this, 1, ZennoVik.UI.CommonLinks.AppLink.Mode.Icon, ZennoVik.Component.Anchor.Side.BottomRight, new Vector2 (-160, 160), new Vector2 (224, 224), 10);
					
					// The splash container is hidden only if the Root still holds one.
					if (this.Root().GetContainer<ZennoVik.UI.Splash.Container>() != null) 
					{
						this.Root().HideContainer<ZennoVik.UI.Splash.Container>();
					}

					FlurryManager.logEvent("View:Top");		
					// performed is set only after every element exists and the splash is gone. The
					// wait texture is hidden last.
					this.performed = true;
					this.Root().HideWaitTexture();
				}
				/// <summary>
				/// the button start
				/// </summary>
				public ButtonStart buttonStart;
			}
			
			/// <summary>
			/// IBaseExtensions
			/// </summary>
			public static class IBaseExtensions
			{
				/// <summary>
				/// Root
				/// </summary>
				public static Controller.Main.Root Root(this IBase self)
				{
					// Looks up the Root object by name on every call and ignores self.
					// GameObject.Find sees only active objects and otherwise returns null, so
					// GetComponent would then throw.
					return GameObject.Find("Root").GetComponent<Controller.Main.Root>();
				}
				
				/// <summary>
				/// Container
				/// </summary>
				public static Container Container(this IBase self)
				{
					// Resolves the main container by its full hierarchy path, also on every call.
					return GameObject.Find("Root/Camera/ContainerMain").GetComponent<Container>();
				}
			}
			
			/// <summary>
			/// IconImage
			/// </summary>
			public class IconImage:ZennoVik.Component.Texture, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					// IconImage derives from the Texture component rather than Sprite, but follows
					// the same empty-handler pattern.
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
			}
			
			/// <summary>
			/// IconPedestal
			/// </summary>
			public class IconPedestal:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
			}
			
			/// <summary>
			/// TargetAge
			/// </summary>
			public class TargetAge:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
				}
			}
			
			/// <summary>
			/// TitleMain
			/// </summary>
			public class TitleMain:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
					
					sequence.Init("Init")
					.Wait(0.5f)
					.Add(delegate() {
						// After the half-second wait the title moves to a y of 320 over one second
						// with a bounce ease, so it settles 1.5 seconds after the sequence starts.
						MoveToY(320.0f, 1.0f, Tween.EaseType.easeOutBounce);
						return;
					})
					.Run();
				}
			}
			
			/// <summary>
			/// TitleSub
			/// </summary>
			public class TitleSub:ZennoVik.Component.Sprite, IBase
			{
				/// <summary>
				/// Prepare
				/// </summary>
				public override void Prepare()
				{
					prepareDelegate += delegate() 
					{
						return true;
					};
					base.Prepare();
				}
				/// <summary>
				/// Perform
				/// </summary>
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());
					
					sequence.Init("Init")
					.Wait(1.0f)
					.Add(delegate() {
						// Fade and scale run together over 0.5 seconds after a one-second wait, so
						// they finish at the same 1.5 seconds as TitleMain's move.
						FadeIn(0.5f);
						ScaleTo(Vector3.one, 0.5f);
						return;
					})
					.Run();
				}
			}
		}
	}
}
