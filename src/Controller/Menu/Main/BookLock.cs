/*
 * Lock overlay texture for a book: a fixed 300 by 300 image raised 30 units and drawn at depth 2,
 * above the number sprite at depth 1.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class BookLock : ZennoVik.Component.Texture
    {

        public BookLock()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                name = "book_lock";
                imageName = "bugo_lock";
                textureSize = new Vector2(300f, 300f);
                position = new Vector3(0, 30f);
                depth = 2;
                return true;
            };
            base.Prepare();
        }
    }
}
