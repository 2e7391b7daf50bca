// ZennoVik framework widget: a small panel that closes again.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.Menu
{
    /// <summary>
    /// A panel in the middle of the screen with a close button; Escape closes it too.
    /// </summary>
    public class Container : Component.Container
    {
        private bool finished;

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            WidgetButton.Create(this, "MenuPanel", new Vector3(0f, 0f, -1000f), new Vector2(1200f, 900f), null, null);
            WidgetButton.Create(this, "MenuClose", new Vector3(520f, 370f, -1010f), new Vector2(160f, 160f), "×", Close);
            WidgetButton.OnEscape(this, Close);
        }

        private void Close()
        {
            if (finished) { return; }
            finished = true;
            WidgetButton.RootOf(this).HideContainer<Container>();
        }
    }
}
