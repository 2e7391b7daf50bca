// ZennoVik framework widget: a full-screen cover, optionally with a loading animation and text.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.Overlay
{
    /// <summary>
    /// Covers the screen with backgroundColor, seen through the container's alpha, and takes the
    /// taps meant for what is behind it. In LayerBackgroundLoadingText mode it also shows the
    /// loading animation (imageNameAnimationPrefix frames from atlasName) and the loading text
    /// image. Mode and colour take effect whenever they are set.
    /// </summary>
    public class Container : Component.Container
    {
        public enum Type { PigeonSpriteAnime }
        public enum Mode { LayerBackground, LayerBackgroundLoadingText }

        public Type type = Type.PigeonSpriteAnime;
        public Component.SortingLayerType sortingLayerType;
        public string atlasName = "Overlay";
        public string imageNameAnimationPrefix = "loading_";
        public string imageNameText = "loading_text";
        private Mode _mode = Mode.LayerBackground;
        private Color _backgroundColor = Color.black;
        private WidgetButton background;
        private WidgetButton loading;
        private WidgetButton loadingText;

        public Mode mode
        {
            get { return _mode; }
            set { _mode = value; Apply(); }
        }

        public Color backgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; Apply(); }
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            background = WidgetButton.Create(this, "OverlayBackground", new Vector3(0f, 0f, -1000f), new Vector2(2048f, 1536f), null, null);
            loading = WidgetButton.Create(this, "OverlayLoading", new Vector3(0f, 60f, -1010f), Vector2.zero, null, null);
            loading.atlasName = atlasName;
            loading.imageName = imageNameAnimationPrefix + "01";
            loadingText = WidgetButton.Create(this, "OverlayText", new Vector3(0f, -160f, -1010f), Vector2.zero, null, null);
            loadingText.atlasName = atlasName;
            loadingText.imageName = imageNameText;
            if (type == Type.PigeonSpriteAnime)
            {
                ZennoVik.Behaviour.SpriteAnimation.AddComponentTo(loading, imageNameAnimationPrefix, 2);
            }
            Apply();
        }

        private void Apply()
        {
            if (background == null) { return; }
            background.color = new Color(_backgroundColor.r, _backgroundColor.g, _backgroundColor.b, 1f);
            float shown = _mode == Mode.LayerBackgroundLoadingText ? 1f : 0f;
            loading.alpha = shown;
            loadingText.alpha = shown;
        }
    }
}
