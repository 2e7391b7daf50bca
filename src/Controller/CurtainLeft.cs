/*
 * Left curtain half. It starts at x −2200 when open or −500 when closed, and slides between the
 * two with a 0.5 s PositionX tween. The state is set before the slide starts.
 */
using IBaseExtensions = Controller.Game.Curtain.IBaseExtensions;
using ZennoVik;
using ZennoVik.Tween;

namespace Controller
{
	namespace Game
	{
		namespace Curtain
		{
			public class CurtainLeft : CurtainAbstract
			{
				public CurtainLeft() {}

				public override void Prepare()
				{
					prepareDelegate += 
						() =>
					{
						// Any state other than Open or Close leaves the position unchanged.
						switch (state)
						{
							case CurtainAbstract.State.Open:
								position = new UnityEngine.Vector3 (-2200.0f, 0.0f, -300.0f);
						
								break;

							case CurtainAbstract.State.Close:
								position = new UnityEngine.Vector3 (-500.0f, 0.0f, -300.0f);

								break;
						}

						return true;
					};

					base.Prepare();
				}

				public void Open(float delay)
				{
					PositionX tween = gameObject.AddComponentOnce<PositionX>();

					// Both ends are the absolute positions minus the anchor's local x; for
					// example, an anchor at −960 gives a slide from 460 to −1240.
					tween.from = -500.0f - targetAnchor.transform.localPosition.x;
					tween.to = -2200.0f - targetAnchor.transform.localPosition.x;;

					tween.duration = 0.5f;
					tween.delay = delay;

					tween.Run();

					// The state changes at once, while the slide is still running.
					state = CurtainAbstract.State.Open;
				}

				public void Close(float delay)
				{
					PositionX tween = gameObject.AddComponentOnce<PositionX>();

					tween.from = -2200.0f - targetAnchor.transform.localPosition.x;
					tween.to = -500.0f - targetAnchor.transform.localPosition.x;

					tween.duration = 0.5f;
					tween.delay = delay;

					tween.Run();

					state = CurtainAbstract.State.Close;
				}
			}		
		}
	}
}
