// ZennoVik framework: the image, button and text parts the UI widgets are built from.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI
{
    /// <summary>
    /// A widget image that takes taps when it has a hit size: onTap runs on a single tap, and a
    /// tap with no onTap is swallowed (a dialog background keeps taps from the screen behind it).
    /// Its text, if any, is shown by a child Label named after it.
    /// </summary>
    public class WidgetButton : Component.Sprite
    {
        public const string ATLAS_NAME = "ZennoVikUI";

        public System.Action onTap;
        public Vector2 size;
        private string _text;
        private Component.Label label;
        private Color _color = Color.white;
        private bool colorSet;

        public string text
        {
            get { return _text; }
            set { _text = value; if (label != null) { label.text = value; } }
        }

        /// <summary>Tint including alpha; applied once the sprite exists.</summary>
        public Color color
        {
            get { return _color; }
            set { _color = value; colorSet = true; ApplyColor(); }
        }

        public override void Prepare()
        {
            prepareDelegate += () =>
            {
                if (_text != null)
                {
                    label = Instantiate<Component.Label>();
                    label.gameObject.name = gameObject.name + "Label";
                    label.position = new Vector3(0f, 0f, -1f);
                    label.fontSize = 48;
                    label.text = _text;
                }
                return true;
            };
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            ApplyColor();
            if (size != Vector2.zero)
            {
                AddBoxCollider2D();
                boxColliderSize = new Vector3(size.x, size.y, 0f);
            }
        }

        public void DidSingleTap(TapGesture gesture)
        {
            if (onTap != null) { onTap(); }
        }

        private void ApplyColor()
        {
            if (!colorSet || sprite == null) { return; }
            sprite.color = _color;
            alpha = _color.a;
        }

        /// <summary>
        /// A part at the container's middle-centre anchor, named name, showing the image of the
        /// same name from the framework's UI atlas. A zero size takes no taps.
        /// </summary>
        public static WidgetButton Create(Component.Container container, string name, Vector3 position, Vector2 size, string text, System.Action onTap)
        {
            WidgetButton button = container.Instantiate<WidgetButton>(Component.Anchor.Side.MiddleCenter);
            button.gameObject.name = name;
            button.atlasName = ATLAS_NAME;
            button.imageName = name;
            button.position = position;
            button.size = size;
            button.text = text;
            button.onTap = onTap;
            return button;
        }

        public static Component.Label CreateLabel(Component.Container container, string name, Vector3 position, string text, int fontSize)
        {
            Component.Label label = container.Instantiate<Component.Label>(Component.Anchor.Side.MiddleCenter);
            label.gameObject.name = name;
            label.position = position;
            label.fontSize = fontSize;
            label.text = text;
            return label;
        }

        /// <summary>Escape runs action while the container lives (later registrations go first).</summary>
        public static void OnEscape(Component.Container container, System.Action action)
        {
            RootOf(container).keyEventManager.RegisterKeyUpEvent(container, KeyCode.Escape, () => { action(); return true; });
        }

        public static Component.Root RootOf(Component.Base b)
        {
            return b.GetComponentInParent<Component.Root>();
        }
    }
}
