// ZennoVik framework widget: the logo shown at launch.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.Splash
{
    /// <summary>
    /// Shows the logo for duration seconds, then calls didFinish. It stays up until the game hides it.
    /// </summary>
    public class Container : Component.Container
    {
        public delegate void DidFinishDelegate();
        public DidFinishDelegate didFinish;
        public float duration = 1.5f;

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            WidgetButton.Create(this, "SplashBackground", new Vector3(0f, 0f, -1000f), new Vector2(2048f, 1536f), null, null);
            WidgetButton.Create(this, "SplashLogo", new Vector3(0f, 0f, -1010f), Vector2.zero, null, null);
            yield return new WaitForSeconds(duration);
            if (didFinish != null) { didFinish(); }
        }
    }
}
