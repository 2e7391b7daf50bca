// ZennoVik framework widget: the parental gate shown before anything leaves the app.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZennoVik.UI.ChildLock
{
    /// <summary>
    /// Parental gate: a sum of two small numbers and three answers, one of them right. The right
    /// answer hides the gate and calls onUnlock; a wrong one keeps it locked with a new sum; the
    /// close button (or Escape) hides it and calls onHide.
    /// </summary>
    public class Container : Component.Container
    {
        public delegate void OnUnlockDelegate();
        public delegate void OnShowDelegate();
        public delegate void OnHideDelegate();
        public OnUnlockDelegate onUnlock;
        public OnShowDelegate onShow;
        public OnHideDelegate onHide;

        /// <summary>The sum asked for now.</summary>
        public int answer { get; private set; }
        private readonly WidgetButton[] buttons = new WidgetButton[3];
        private readonly int[] values = new int[3];
        private Component.Label question;
        private bool finished;

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            WidgetButton.Create(this, "ChildLockBackground", new Vector3(0f, 0f, -1000f), new Vector2(2048f, 1536f), null, null);
            question = WidgetButton.CreateLabel(this, "ChildLockQuestion", new Vector3(0f, 250f, -1010f), "", 80);
            for (int i = 0; i < buttons.Length; i++)
            {
                int index = i;
                buttons[i] = WidgetButton.Create(this, "ChildLockAnswer" + (i + 1), new Vector3((i - 1) * 360f, -100f, -1010f), new Vector2(240f, 240f), "", () => Choose(index));
            }
            WidgetButton.Create(this, "ChildLockClose", new Vector3(840f, 620f, -1010f), new Vector2(160f, 160f), "×", Close);
            WidgetButton.OnEscape(this, Close);
            Ask();
            if (onShow != null) { onShow(); }
        }

        private void Ask()
        {
            int a = UnityEngine.Random.Range(1, 10);
            int b = UnityEngine.Random.Range(1, 10);
            answer = a + b;
            question.text = "ChildLock: " + a + " + " + b + " = ?";
            int right = UnityEngine.Random.Range(0, buttons.Length);
            List<int> used = new List<int> { answer };
            for (int i = 0; i < buttons.Length; i++)
            {
                int value = answer;
                while (i != right && used.Contains(value)) { value = UnityEngine.Random.Range(2, 19); }
                used.Add(value);
                values[i] = value;
                buttons[i].text = value.ToString();
            }
        }

        private void Choose(int index)
        {
            if (finished) { return; }
            if (values[index] != answer)
            {
                Debug.Log("ChildLock wrong answer " + values[index]);
                Ask();
                return;
            }
            finished = true;
            Debug.Log("ChildLock unlocked");
            WidgetButton.RootOf(this).HideContainer<Container>();
            if (onUnlock != null) { onUnlock(); }
        }

        private void Close()
        {
            if (finished) { return; }
            finished = true;
            Debug.Log("ChildLock closed");
            WidgetButton.RootOf(this).HideContainer<Container>();
            if (onHide != null) { onHide(); }
        }
    }
}
