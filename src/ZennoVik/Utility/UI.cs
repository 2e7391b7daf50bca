/*
 * Gives static shortcuts that open the framework's shared UI containers (splash, alert, overlay,
 * review, child lock) and add app-link components. Each opener finds the Root object by name, asks
 * it to show the container type, fetches that container and copies the arguments into its fields
 * before returning it. The Alert, Overlay, ChildLock and AppLink overloads fill in defaults and
 * forward to the fullest overload, which does the work.
 */
using UnityEngine;

namespace ZennoVik.Utility
{
    /// <summary>
    /// All members are static, so callers use them without an instance of this MonoBehaviour.
    /// </summary>
    public class UI : MonoBehaviour
    {
        // Widgets
        public static ZennoVik.UI.Splash.Container Splash(ZennoVik.UI.Splash.Container.DidFinishDelegate callback)
        {
            // GameObject.Find runs on every call and returns null if no active object named Root
            // exists, and GetComponent then throws a NullReferenceException.
            Component.Root root = GameObject.Find("Root").GetComponent<Component.Root>();
            root.ShowContainer<ZennoVik.UI.Splash.Container>();
            ZennoVik.UI.Splash.Container container = root.GetContainer<ZennoVik.UI.Splash.Container>();
            // The callback is assigned with =, so it replaces whatever callback the container held
            // before.
            container.didFinish = callback;
            return container;
        }

        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage)
        {
            // This is the single-button alert: the positive text comes from the I18N key
            // Alert.ButtonPositive, and the negative text and both callbacks are null.
            return Alert(textTitle, textMessage, I18N.GetString("Alert.ButtonPositive"), null, null, null);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonPositive)
        {
            return Alert(textTitle, textMessage, I18N.GetString("Alert.ButtonPositive"), null, onSingleTapButtonPositive, null);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonPositive, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonNegative)
        {
            // This is the two-button form, with both texts taken from I18N under the positive and
            // negative keys.
            return Alert(textTitle, textMessage, I18N.GetString("Alert.ButtonPositive"), I18N.GetString("Alert.ButtonNegative"), onSingleTapButtonPositive, onSingleTapButtonNegative);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, string textButtonPositive)
        {
            return Alert(textTitle, textMessage, textButtonPositive, null, null, null);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, string textButtonPositive, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonPositive)
        {
            return Alert(textTitle, textMessage, textButtonPositive, null, onSingleTapButtonPositive, null);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, string textButtonPositive, string textButtonNegative, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonPositive, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonNegative)
        {
            // Adds the background defaults: black at alpha 0.
            return Alert(textTitle, textMessage, textButtonPositive, textButtonNegative, onSingleTapButtonPositive, onSingleTapButtonNegative, Color.black, 0);
        }
        public static ZennoVik.UI.Alert.Container Alert(string textTitle, string textMessage, string textButtonPositive, string textButtonNegative, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonPositive, ZennoVik.UI.Alert.Container.OnSingleTapButtonDelegate onSingleTapButtonNegative, Color backgroundColor, float backgroundAlpha)
        {
            // Every opener calls ShowContainer before GetContainer and sets fields only on the
            // container that GetContainer returns.
            Component.Root root = GameObject.Find("Root").GetComponent<Component.Root>();
            root.ShowContainer<ZennoVik.UI.Alert.Container>();
            ZennoVik.UI.Alert.Container container = root.GetContainer<ZennoVik.UI.Alert.Container>();
            container.backgroundColor = backgroundColor;
            container.backgroundAlpha = backgroundAlpha;
            container.textTitle = textTitle;
            container.textMessage = textMessage;
            container.textButtonPositive = textButtonPositive;
            container.textButtonNegative = textButtonNegative;
            // Null callbacks are still assigned, so this call's values replace those from an
            // earlier alert.
            container.onSingleTapButtonPositive = onSingleTapButtonPositive;
            container.onSingleTapButtonNegative = onSingleTapButtonNegative;
            return container;
        }
        /// <summary>
        /// Shows a network error alert with a single button and no callback; all three texts come
        /// from I18N keys.
        /// </summary>
        public static ZennoVik.UI.Alert.Container AlertNetworkError()
        {
            return Alert(
                I18N.GetString("Alert.NetworkError.Title"),
                I18N.GetString("Alert.NetworkError.Message"),
                I18N.GetString("Alert.NetworkError.ButtonPositive")
            );
        }

        public static ZennoVik.UI.Overlay.Container Overlay(float alpha, Color backgroundColor, bool showLoading)
        {
            // Defaults to the Default sorting layer with order 0.
            return Overlay(alpha, backgroundColor, showLoading, Component.SortingLayerType.Default, 0);
        }
        public static ZennoVik.UI.Overlay.Container Overlay(float alpha, Color backgroundColor, bool showLoading, Component.SortingLayerType sortingLayerType, int sortingOrder)
        {
			return Overlay(alpha, backgroundColor, showLoading, sortingLayerType, sortingOrder, null, null, null);
		}
        public static ZennoVik.UI.Overlay.Container Overlay(float alpha, Color backgroundColor, bool showLoading, Component.SortingLayerType sortingLayerType, int sortingOrder, string atlasName, string imageNameAnimationPrefix, string imageNameText)
        {
            // Null names keep the overlay's own images, and the type defaults to
            // PigeonSpriteAnime.
            return Overlay(alpha, backgroundColor, showLoading, sortingLayerType, sortingOrder, atlasName, imageNameAnimationPrefix, imageNameText, ZennoVik.UI.Overlay.Container.Type.PigeonSpriteAnime);
        }
        public static ZennoVik.UI.Overlay.Container Overlay(float alpha, Color backgroundColor, bool showLoading, Component.SortingLayerType sortingLayerType, int sortingOrder, string atlasName, string imageNameAnimationPrefix, string imageNameText, ZennoVik.UI.Overlay.Container.Type type)
        {
            Component.Root root = GameObject.Find("Root").GetComponent<Component.Root>();
            root.ShowContainer<ZennoVik.UI.Overlay.Container>();
            ZennoVik.UI.Overlay.Container overlay = root.GetContainer<ZennoVik.UI.Overlay.Container>();
            overlay.sortingLayerType = sortingLayerType;
            overlay.sortingOrder = sortingOrder;
            // IsNullOrEmpty means an empty string leaves the current name in place, just as null
            // does.
            if (!string.IsNullOrEmpty(atlasName)) { overlay.atlasName = atlasName; }
            if (!string.IsNullOrEmpty(imageNameAnimationPrefix)) { overlay.imageNameAnimationPrefix = imageNameAnimationPrefix; }
            if (!string.IsNullOrEmpty(imageNameText)) { overlay.imageNameText = imageNameText; }
            // Sorting and names are set right away. Type, mode, colour and alpha are set in a step
            // of the Root's "InitOverlay" sequence that waits for the overlay to be instantiated,
            // so the returned overlay may not have them yet.
            root.sequence.Init("InitOverlay").WaitForInstantiate(overlay).Add(delegate() {
                overlay.type = type;
                // When showLoading is true the mode is LayerBackgroundLoadingText; when it is
                // false the mode is LayerBackground.
                overlay.mode = showLoading ? ZennoVik.UI.Overlay.Container.Mode.LayerBackgroundLoadingText : ZennoVik.UI.Overlay.Container.Mode.LayerBackground;
                overlay.backgroundColor = backgroundColor;
                overlay.alpha = alpha;
			}).Run();
            return overlay;
        }

        /// <summary>
        /// Opens the review container without passing it any settings.
        /// </summary>
        public static ZennoVik.UI.Review.Container Review()
        {
            Component.Root root = GameObject.Find("Root").GetComponent<Component.Root>();
            root.ShowContainer<ZennoVik.UI.Review.Container>();
            ZennoVik.UI.Review.Container container = root.GetContainer<ZennoVik.UI.Review.Container>();
            return container;
        }

        public static ZennoVik.UI.ChildLock.Container ChildLock(ZennoVik.UI.ChildLock.Container.OnUnlockDelegate onUnlock)
        {
            // The show and hide callbacks default to null.
            return ChildLock(onUnlock, null, null);
        }
        public static ZennoVik.UI.ChildLock.Container ChildLock(ZennoVik.UI.ChildLock.Container.OnUnlockDelegate onUnlock, ZennoVik.UI.ChildLock.Container.OnShowDelegate onShow, ZennoVik.UI.ChildLock.Container.OnHideDelegate onHide)
        {
            Component.Root root = GameObject.Find("Root").GetComponent<Component.Root>();
            root.ShowContainer<ZennoVik.UI.ChildLock.Container>();
            ZennoVik.UI.ChildLock.Container container = root.GetContainer<ZennoVik.UI.ChildLock.Container>();
            container.onShow = onShow;
            container.onHide = onHide;
            // All three callbacks are assigned with =, replacing any set by an earlier call.
            container.onUnlock = onUnlock;
            return container;
        }

        // Component
        public static void AppLink(Component.Container container, int type, ZennoVik.UI.CommonLinks.AppLink.Mode mode, Component.Anchor.Side anchor, Vector2 position, Vector2 imageSize, int depth) {
            // The sorting order defaults to 0.
            AppLink(container, type, mode, anchor, position, imageSize, depth, 0);
        }

        public static void AppLink(Component.Container container, int type, ZennoVik.UI.CommonLinks.AppLink.Mode mode, Component.Anchor.Side anchor, Vector2 position, Vector2 imageSize, int depth, int sortingOrder) {
            // The link is created through the container and attached at the given anchor side; the
            // other settings follow.
            ZennoVik.UI.CommonLinks.AppLink appLink = container.Instantiate<ZennoVik.UI.CommonLinks.AppLink>(anchor);
            appLink.depth = depth;
            appLink.mode = mode;
            appLink.position = position;
            appLink.imageSize = imageSize;
            appLink.type = type;
            appLink.sortingOrder = sortingOrder;
        }

        public static void AppLinkInRect(Component.Rect rect, int type, ZennoVik.UI.CommonLinks.AppLink.Mode mode, Component.Anchor.Side anchor, Vector2 position, Vector2 imageSize, int depth) {
            // Uses the same default, a sorting order of 0.
            AppLinkInRect(rect, type, mode, anchor, position, imageSize, depth, 0);
        }

        public static void AppLinkInRect(Component.Rect rect, int type, ZennoVik.UI.CommonLinks.AppLink.Mode mode, Component.Anchor.Side anchor, Vector2 position, Vector2 imageSize, int depth, int sortingOrder) {
            // The link is created inside the rect with no anchor; instead, targetAnchor comes from
            // the anchorMap of the nearest Root on the rect or its parents, for the given side.
            ZennoVik.UI.CommonLinks.AppLink appLink = rect.Instantiate<ZennoVik.UI.CommonLinks.AppLink>();
            // If neither the rect nor any parent carries a Root, GetComponentInParent returns null
            // and this line throws.
            appLink.targetAnchor = rect.GetComponentInParent<Component.Root>().anchorMap[anchor];
            appLink.depth = depth;
            appLink.mode = mode;
            appLink.position = position;
            appLink.imageSize = imageSize;
            appLink.type = type;
            appLink.sortingOrder = sortingOrder;
        }

    }
}
