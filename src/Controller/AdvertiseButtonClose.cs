/*
 * Close button for the map advert banner. After setup it doubles its collider so the touch area is
 * larger than the sprite, and a tap plays a pump animation and asks the map container's banner to
 * hide itself.
 */
using System.Collections;
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller
{
	namespace Game
	{
		namespace Map
		{
			public class AdvertiseButtonClose : ZennoVik.Component.Sprite, IBase
			{
				public AdvertiseButtonClose() {}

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

					boxColliderSize *= 2;
				}

				public void DidSingleTap(TapGesture gesture)
				{
					PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0.0f);

					// Container() finds ContainerMap by its scene path, and advertiseBanner there
					// is the AdBanner that spawned this button.
					this.Container().advertiseBanner.Hide();
				}
			}
		}
	}
}
