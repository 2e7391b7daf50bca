// ZennoVik framework widget: the cross-promotion icon of the title and menu screens.
using System.Collections;
using UnityEngine;

namespace ZennoVik.UI.CommonLinks
{
    /// <summary>
    /// An app icon of imageSize, image "app_link_icon_&lt;type&gt;" from the CommonLinks atlas.
    /// </summary>
    public class AppLink : Component.Sprite
    {
        public enum Mode { Icon }
        public Mode mode = Mode.Icon;
        public int type;
        public Vector2 imageSize;

        public override void Prepare()
        {
            prepareDelegate += () =>
            {
                atlasName = "CommonLinks";
                imageName = "app_link_icon_" + type;
                return true;
            };
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());
            if (sprite != null && imageSize != Vector2.zero)
            {
                sprite.width = (int)imageSize.x;
                sprite.height = (int)imageSize.y;
            }
        }
    }
}
