/*
 * Panel holding an advert banner and a close button. Prepare registers Escape to hide the panel.
 * Perform creates the banner and the close button, and gives the button a reference to this panel.
 * Hide scales the banner out and destroys the panel after 0.5 s, matching the banner's scale-out,
 * or destroys it at once when there is no banner.
 */
using System.Collections;
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller
{
	namespace Common
	{
		namespace ThomasInduction
		{
			public class ParentPanel : ZennoVik.Component.Base, IBase
			{
				private AdvertiseBanner advertise;

				public ParentPanel () {}

				public override void Prepare()
				{
					prepareDelegate +=
						() =>
					{
						this.Root().keyEventManager.RegisterKeyUpEvent(this, KeyCode.Escape, 
						                                               ()=>
						{
							Hide();

							return true;
						});

						return true;
					};

					base.Prepare();
				}
	
				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());

					advertise = this.Instantiate<AdvertiseBanner>();

					// The reference is assigned right after creation; until then, ButtonClose's
					// prepare step returns false.
					this.Instantiate<ButtonClose>().parentPanel = this;
				}

				public void Hide()
				{
					if(null != advertise)
					{
						advertise.Hide();
						// The 0.5 s delay matches AdvertiseBanner.Hide, so the banner finishes
						// shrinking before the panel goes.
						Destroy(gameObject, 0.5f);
					}
					else
					{
						Destroy(gameObject);
					}
				}
			}
		}
	}
}
