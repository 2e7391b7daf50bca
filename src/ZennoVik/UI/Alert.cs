// ZennoVik framework widget: a dialog with a title, a message and one or two buttons.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.Alert
{
    /// <summary>
    /// A modal dialog. Each button calls its handler, then hides the dialog; the negative button
    /// is shown only with a negative text. Escape acts as the negative button, or the positive one
    /// when there is none.
    /// </summary>
    public class Container : Component.Container
    {
        public delegate void OnSingleTapButtonDelegate();
        public Color backgroundColor = Color.black;
        public float backgroundAlpha;
        public string textTitle;
        public string textMessage;
        public string textButtonPositive;
        public string textButtonNegative;
        public OnSingleTapButtonDelegate onSingleTapButtonPositive;
        public OnSingleTapButtonDelegate onSingleTapButtonNegative;
        private bool finished;

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            WidgetButton background = WidgetButton.Create(this, "AlertBackground", new Vector3(0f, 0f, -1000f), new Vector2(2048f, 1536f), null, null);
            background.color = new Color(backgroundColor.r, backgroundColor.g, backgroundColor.b, backgroundAlpha);
            WidgetButton.Create(this, "AlertPanel", new Vector3(0f, 0f, -1005f), Vector2.zero, null, null);
            WidgetButton.CreateLabel(this, "AlertTitle", new Vector3(0f, 250f, -1010f), textTitle, 64);
            WidgetButton.CreateLabel(this, "AlertMessage", new Vector3(0f, 50f, -1010f), textMessage, 48);
            bool hasNegative = textButtonNegative != null;
            WidgetButton.Create(this, "AlertButtonPositive", new Vector3(hasNegative ? 250f : 0f, -250f, -1010f), new Vector2(400f, 140f), textButtonPositive, () => Tap(onSingleTapButtonPositive));
            if (hasNegative)
            {
                WidgetButton.Create(this, "AlertButtonNegative", new Vector3(-250f, -250f, -1010f), new Vector2(400f, 140f), textButtonNegative, () => Tap(onSingleTapButtonNegative));
            }
            WidgetButton.OnEscape(this, () => Tap(hasNegative ? onSingleTapButtonNegative : onSingleTapButtonPositive));
        }

        private void Tap(OnSingleTapButtonDelegate handler)
        {
            if (finished) { return; }
            finished = true;
            if (handler != null) { handler(); }
            WidgetButton.RootOf(this).HideContainer<Container>();
        }
    }
}
