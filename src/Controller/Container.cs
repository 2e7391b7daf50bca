/*
 * Owns the two curtain halves. Prepare names the object ContainerCurtain and creates both halves,
 * anchored to the left and right and in the open state. Open and Close do nothing when the curtain
 * is already in the requested state; otherwise they flip isOpend, slide both halves after a 0.1 s
 * delay, and play a sound.
 */
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Component.Anchor;

namespace Controller
{
	namespace Game
	{
		namespace Curtain
		{
			public class Container : ZennoVik.Component.Container, IBase
			{
				public CurtainLeft curtainLeft;
				public CurtainRight curtainRight;
				/// <summary>
				/// Starts true to match the halves, which are created open.
				/// </summary>
				public bool isOpend = true;

				public Container() {}

				public override void Prepare()
				{
					prepareDelegate += 
						() =>
					{
						// The lookup in IBaseExtensions.Container() uses the path
						// Root/Camera/ContainerCurtain, so this name must stay as it is.
						name = "ContainerCurtain";
						transform.localPosition = UnityEngine.Vector3.zero;
						transform.localScale = UnityEngine.Vector3.one;

						curtainLeft = this.Instantiate<CurtainLeft>(Side.MiddleLeft);
						// The state is set before each half's own Prepare reads it to choose a
						// start position.
						curtainLeft.state = CurtainAbstract.State.Open;

						curtainRight = this.Instantiate<CurtainRight>(Side.MiddleRight);
						curtainRight.state = CurtainAbstract.State.Open;

						return true;
					};

					base.Prepare();
				}

				public override IEnumerator Perform()
				{
					yield return StartCoroutine(base.Perform());

					// The container is passed as found by its scene path.
					this.Root().OnStartContainerGameCurtain(this.Container());
				}

				public void Open()
				{
					if(true == isOpend)
					{
						return;
					}

					isOpend = true;

					curtainLeft.Open(0.1f);
					curtainRight.Open(0.1f);

					ResourceLoader.instance.PlaySE("curtain");
				}

				public void Close()
				{
					if(false == isOpend)
					{
						return;
					}

					isOpend = false;

					curtainLeft.Close(0.1f);
					curtainRight.Close(0.1f);

					ResourceLoader.instance.PlaySE("curtain");
				}
			}	
		}
	}
}
