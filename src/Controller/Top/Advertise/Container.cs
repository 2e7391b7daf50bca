/*
 * Advertisement screen. It builds the web view controller, background, header and close button,
 * then slides itself up into view and opens the web page once the slide ends. Closing runs the
 * other way: the web view is hidden first, the container slides down, and Root removes it when the
 * tween completes. The Main instance is shared by Show, Hide and the Escape handler.
 */
using System.Collections;
using ZennoVik;
using ZennoVik.Tween;
using ZennoVik.Component;
using UnityEngine;
using iTween=ZennoVik.Tween.iTween;

namespace Controller.Top.Advertise
{
	public class Container : ZennoVik.Component.Container , IBase
	{
		public Main main;
        public Container()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                // Escape removes the container at once, skipping the slide-out done by Hide, but
                // hides the native web view, which would otherwise stay on screen.
                this.Root().keyEventManager.RegisterKeyUpEvent (this, KeyCode.Escape, delegate {
                    if (null != main) {
                        main.Hide ();
                    }
                    this.Root().HideContainer<Container>();
                    return true;
                    });
                return true;
            };
            base.Prepare();
        }
        public override IEnumerator Perform()
		{
			yield return StartCoroutine (base.Perform ());

			main = Instantiate<Main> ();

			Instantiate<Background> ();
			Instantiate<Header> (Anchor.Side.TopCenter);
			Instantiate<ButtonClose> (Anchor.Side.TopRight);

			// Waits half a second after the parts are built before sliding in.
			yield return new WaitForSeconds (0.5f);
			Show ();
		}

		public void Show()
		{
			// Starts 2000 units below and eases to 0 in 0.5 seconds. The web view appears only in
			// the completion callback, after the slide has ended.
			var positionyTween = gameObject.AddComponentOnce<PositionY>();
			positionyTween.from = -2000.0f;
			positionyTween.to = 0.0f;
			positionyTween.duration = 0.5f;
			positionyTween.easeType = ZennoVik.Tween.EaseType.easeOutSine;
			positionyTween.onCompleteCallback = delegate
			{
				main.Show();
			};
			positionyTween.Run();
		}
		public void Hide()
		{
			// The web view is hidden before the tween starts, not when it ends.
			main.Hide ();
			var positionyTween = gameObject.AddComponentOnce<PositionY>();
			positionyTween.from = 0.0f;
			positionyTween.to = -2000.0f;
			positionyTween.duration = 0.5f;
			positionyTween.easeType = ZennoVik.Tween.EaseType.easeOutSine;
			positionyTween.onCompleteCallback = delegate
			{
				this.Root().HideContainer<Container>();
			};
			positionyTween.Run();
		}
	}
}
