/*
 * Shows a map-screen advertisement on one visit in three, using a show counter stored in
 * PlayerPrefs that cycles through 0, 1 and 2. After the base Perform finishes, it requests an
 * advert only when the device is online and the counter is 0; otherwise it destroys itself at once
 * and advances the counter. A successful response supplies a primary link, a failover link and an
 * image URI. The banner scales in once the image has loaded, and a close button is spawned. A tap
 * opens the links behind the child lock, and Hide scales the banner out and then destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Component.Anchor;
using ZennoVik.Utility;
using ZennoVik.UI.ChildLock;
using PlayerPrefs = PreviewLabs.PlayerPrefs;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class AdBanner : ZennoVik.Component.Texture, IBase
			{
				/// <summary>
				/// Key of the show counter; its value stays in 0..2 because every write takes the
				/// result modulo 3.
				/// </summary>
				public const string PLAYER_PREF_KEY_AD_SHOW_COUNT = "AD_SHOW_COUNT";

				/// <summary>
				/// Both links stay empty when the response lacks them, and both are handed to
				/// OpenURL on tap.
				/// </summary>
				private string urlNormal = string.Empty;
				private string url = string.Empty;

				public AdBanner() {}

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

					APIBase.OnFailureLoadAdvertise onFailureLoadAdvertise =
						() =>
					{
						Destroy(gameObject);
					};

					APIBase.OnSuccessLoadAdvertise onSuccessLoadAdvertise  =
						(System.Collections.IDictionary json) =>
					{
						UnityEngine.Debug.Log(json["found_count"]);

						// The response can arrive after this banner or the map container has been
						// destroyed, and Unity's overloaded null check catches destroyed objects,
						// so the handler returns without touching them.
						if(null == this || null == gameObject || null == this.Container() || null == this.Container().gameObject)
						{
							return;
						}

						// found_count must be present and above zero, and it is unboxed as a long.
						if(null != json &&
						   null != json["found_count"] &&
						   0 < (long)json["found_count"] &&
						   null != json["application_link"])
						{
							System.Collections.IDictionary application_link = json["application_link"] as System.Collections.IDictionary;

							if(null != application_link["destination_application_map"])
							{
								System.Collections.IDictionary destination_application_map = application_link["destination_application_map"] as System.Collections.IDictionary;

								if(null != destination_application_map["code"])
								{
									urlNormal = (string)destination_application_map["code"];
								}

								// In this handler the failover URL is read only when
								// destination_application_map is present.
								if(null != application_link["failover_url"])
								{
									url =  (string)application_link["failover_url"];
								}
							}

							// Show is deferred until the image has loaded, so the banner scales in
							// only together with its picture.
							onCompleteLoadImage =
								() =>
							{
								Show();
							};

							dataURI = (string)application_link["image"];

							LoadImage();

							Instantiate<AdvertiseButtonClose>();

							// The counter advances after a shown advert, for example 0 to 1; later
							// visits move it to 2 and then back to 0, so the next request happens
							// on the third visit after this one.
							PlayerPrefs.SetInt(PLAYER_PREF_KEY_AD_SHOW_COUNT, (PlayerPrefs.GetInt(PLAYER_PREF_KEY_AD_SHOW_COUNT, 0) + 1) % 3);
							PlayerPrefs.Flush();

							FlurryManager.logEvent("View:Advertise:Map");

							texture.alpha = 1.0f;
						}
						else
						{
							onFailureLoadAdvertise();
						}
					};

					// A request is made only when the device is online and the counter is 0; 10002
					// is passed through as is.
					if(true == HTTP.isConnected &&
					   PlayerPrefs.GetInt(PLAYER_PREF_KEY_AD_SHOW_COUNT, 0) == 0)
					{
						APIBase.GetAdvertise(onSuccessLoadAdvertise,
						                     onFailureLoadAdvertise,
						                     10002);
					}
					else
					{
						// Offline visits and visits with a non-zero counter both destroy the
						// banner immediately and still advance the counter, so going offline at
						// counter 0 moves it to 1.
						onFailureLoadAdvertise();

						PlayerPrefs.SetInt(PLAYER_PREF_KEY_AD_SHOW_COUNT, (PlayerPrefs.GetInt(PLAYER_PREF_KEY_AD_SHOW_COUNT, 0) + 1) % 3);
						PlayerPrefs.Flush();
					}
				}

				public void Show()
				{
					ScaleTo(new Vector3(1.0f, 1.0f, 1.0f), 0.5f, EaseType.easeOutBack);
				}

				public void Hide()
				{
					// The 0.5 s wait matches the 0.5 s scale-out, so the object is destroyed only
					// after it has shrunk to nothing.
					sequence.Init("Hide")
					.Add(()=>
					{
						ScaleTo(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, EaseType.easeInBack);
					})
					.Wait(0.5f)
					.Add(()=>
					{
						Destroy(gameObject);
					})
					.Run();
				}

				public void DidSingleTap(TapGesture gesture)
				{
					PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0.0f);
						
					FlurryManager.logEvent("Action:Tap:Advertise:Map:Before");

					// The link is opened only when the child lock passes; the two trailing
					// arguments are null and an empty action.
					UI.ChildLock(()=>
					{
						FlurryManager.logEvent("Action:Tap:Advertise:Map:After");

						ZennoVik.Utility.Application.OpenURL(urlNormal, url);
					},
						null,
						()=>
					{
					});
				}

				/// <summary>
				/// The collider is disabled while the app is paused and re-enabled on resume, so
				/// taps are not handled while paused.
				/// </summary>
				public void OnApplicationPause(bool pauseStatus)
				{
					GetComponent<Collider2D>().enabled = !pauseStatus;
				}
			}
		}
	}
}
