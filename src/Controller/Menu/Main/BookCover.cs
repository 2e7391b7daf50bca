/*
 * Cover sprite for one book; its name and image are chosen from the shared MenuBookSetting.
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class BookCover : ZennoVik.Component.Sprite
    {
        public Model.MenuBookSetting setting;

        public BookCover()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                name = string.Format("book_cover_{0:D2}", setting.number);
                string attribute;
                // Current wins over locked, so a book flagged both gets img_cover_current.
                // Otherwise a locked book gets the locked image and any other book the normal one.
                if (setting.isCurrent)
                {
                    attribute = "current";
                }
                else if (setting.isLocked)
                {
                    attribute = "locked";
                }
                else
                {
                    attribute = "normal";
                }
                imageName = string.Format("img_cover_{0}", attribute);
                return true;
            };
            base.Prepare();
        }
    }
}
