/*
 * Sprite showing a book's number. Its image and height come from the shared MenuBookSetting, using
 * the same current, locked, normal priority as the cover.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class BookNumber : ZennoVik.Component.Sprite
    {
        public Model.MenuBookSetting setting;

        public BookNumber()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                // The current book's number sits higher, at y 75 instead of 60.
                position = new Vector3(0, setting.isCurrent ? 75f : 60f, 0);
                name = string.Format("book_number_{0:D2}", setting.number);
                string attribute;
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
                // For example, locked book 4 gets img_number_04_locked.
                imageName = string.Format("img_number_{0:D2}_{1}", setting.number, attribute);
                depth = 1;
                return true;
            };
            base.Prepare();
        }
    }
}
