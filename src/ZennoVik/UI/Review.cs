// ZennoVik framework widget: the request to review the app in its store.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.Review
{
    /// <summary>
    /// Asks for a review with the Constant.REVIEW_* texts on the first request and on every
    /// interval-th one after it (1st, 6th, 11th...), and never again once the player wrote one
    /// (through the ChildLock) or chose "never";
    /// otherwise it removes itself at once. "Later" (or Escape) just closes it.
    /// </summary>
    public class Container : Component.Container
    {
        public static int interval = 5;
        public const string KEY_COUNT = "ZennoVik.Review.count";
        public const string KEY_NEVER = "ZennoVik.Review.never";
        private bool finished;

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            if (!IsDue())
            {
                Hide();
                yield break;
            }
            WidgetButton.Create(this, "ReviewBackground", new Vector3(0f, 0f, -1000f), new Vector2(2048f, 1536f), null, null).color = new Color(0f, 0f, 0f, 0.5f);
            WidgetButton.Create(this, "ReviewPanel", new Vector3(0f, 0f, -1005f), Vector2.zero, null, null);
            WidgetButton.CreateLabel(this, "ReviewTitle", new Vector3(0f, 320f, -1010f), global::Constant.REVIEW_DEFAULT_TITLE, 64);
            WidgetButton.CreateLabel(this, "ReviewMessage", new Vector3(0f, 120f, -1010f), global::Constant.REVIEW_DEFAULT_MESSAGE, 44);
            WidgetButton.Create(this, "ReviewButtonWrite", new Vector3(0f, -120f, -1010f), new Vector2(640f, 120f), global::Constant.REVIEW_BUTTON_TEXT_WRITE, Write);
            WidgetButton.Create(this, "ReviewButtonLater", new Vector3(0f, -270f, -1010f), new Vector2(640f, 120f), global::Constant.REVIEW_BUTTON_TEXT_LATOR, Hide);
            WidgetButton.Create(this, "ReviewButtonNever", new Vector3(0f, -420f, -1010f), new Vector2(640f, 120f), global::Constant.REVIEW_BUTTON_TEXT_NEVER, Never);
            WidgetButton.OnEscape(this, Hide);
        }

        private static bool IsDue()
        {
            if (PreviewLabs.PlayerPrefs.GetBool(KEY_NEVER, false)) { return false; }
            int count = PreviewLabs.PlayerPrefs.GetInt(KEY_COUNT, 0) + 1;
            PreviewLabs.PlayerPrefs.SetInt(KEY_COUNT, count);
            return interval > 0 && (count - 1) % interval == 0;
        }

        private void Write()
        {
            Hide();
            Utility.UI.ChildLock(() =>
            {
                Never();
                Utility.Application.OpenURL("market://details?id=" + global::Constant.APP_IDENTIFIER);
            });
        }

        private void Never()
        {
            PreviewLabs.PlayerPrefs.SetBool(KEY_NEVER, true);
            PreviewLabs.PlayerPrefs.Flush();
            Hide();
        }

        private void Hide()
        {
            if (finished) { return; }
            finished = true;
            WidgetButton.RootOf(this).HideContainer<Container>();
        }
    }
}
