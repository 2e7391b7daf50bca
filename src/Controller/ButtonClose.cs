/*
 * Close button of the parent panel. Its prepare step fails while parentPanel is unset. The
 * collider is doubled for a larger touch area, and a tap hides the parent panel.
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
			public class ButtonClose : ZennoVik.Component.Sprite, IBase
			{
				public ParentPanel parentPanel;

				public ButtonClose() {}

				public override void Prepare()
				{
					prepareDelegate += 
						() =>
					{
						// Returns false until a panel is assigned; ParentPanel.Perform assigns it
						// right after creating the button.
						if(parentPanel == null)
						{
							return false;
						}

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

					parentPanel.Hide();
				}
			}
		}
	}
}
