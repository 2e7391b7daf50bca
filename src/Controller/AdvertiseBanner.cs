/*
 * Shows an advertisement inside the parent panel, requesting placement 201 once the base Perform
 * has finished and the device is online. A failed or empty response does nothing, so the banner
 * stays in place without an image. A successful response stores the primary code and the failover
 * URL, sets the image URI, and scales the banner in once the image has loaded. A tap opens the
 * links behind the child lock. Hide only scales the banner to zero and leaves destroying it to
 * ParentPanel.
 */
using UnityEngine;
using System;
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;
using ZennoVik.UI.ChildLock;

namespace Controller
{
	namespace Common
	{
		namespace ThomasInduction
		{
			public class AdvertiseBanner : ZennoVik.Component.Texture, IBase
			{
				/// <summary>
				/// Both links stay empty when the response lacks them.
				/// </summary>
				private string urlNormal = string.Empty;
				private string urlFailover = string.Empty;

				public AdvertiseBanner() {}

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

					// The failure handler is empty, so a missing advert or no connection leaves
					// the banner untouched.
					APIBase.OnFailureLoadAdvertise onFailureLoadAdvertise =
						() =>
					{
					};

					APIBase.OnSuccessLoadAdvertise onSuccessLoadAdvertise  =
						(System.Collections.IDictionary json) =>
					{
						// Guards against a response that arrives after this component has been
						// destroyed; Unity's null check reports destroyed objects as null.
						if(null == this || null == gameObject)
						{
							return;
						}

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
							}

							// Here the failover URL is read whether or not
							// destination_application_map exists.
							if(null != application_link["failover_url"])
							{
								urlFailover = (string)application_link["failover_url"];
							}

							// Show runs only after the image has loaded, so the banner appears
							// together with its picture.
							onCompleteLoadImage =
								() =>
							{
								Show();
							};

							dataURI = (string)application_link["image"];

							LoadImage();

							FlurryManager.logEvent("View:ThomasInduction:Advertise");

							texture.alpha = 1.0f;
						}
						else
						{
							onFailureLoadAdvertise();
						}
					};

					if(true == HTTP.isConnected)
					{
						APIBase.GetAdvertise(onSuccessLoadAdvertise,
						                     onFailureLoadAdvertise,
						                     201);
					}
					else
					{
						onFailureLoadAdvertise();
					}
				}

				public void Show()
				{
					ScaleTo(new Vector3(1.0f, 1.0f, 1.0f), 0.5f, EaseType.easeOutBack);
				}

				public void Hide()
				{
					// This takes 0.5 s, which matches the delay ParentPanel.Hide uses before it
					// destroys the panel.
					ScaleTo(new Vector3(0.0f, 0.0f, 0.0f), 0.5f, EaseType.easeInBack);
				}

				public void DidSingleTap(TapGesture gesture)
				{
					PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0.0f);
						
					FlurryManager.logEvent("Action:Tap:ThomasInduction:Advertise:Before");

					UI.ChildLock(()=>
					{
						FlurryManager.logEvent("Action:Tap:ThomasInduction:Advertise:After");

						ZennoVik.Utility.Application.OpenURL(urlNormal, urlFailover);
					},
						null,
						()=>
					{
					});
				}

				public void OnApplicationPause(bool pauseStatus)
				{
					// Taps are ignored while the app is paused, and the collider is restored on
					// resume.
					gameObject.GetComponent<Collider2D>().enabled = !pauseStatus;
				}
			}
		}
	}
}
