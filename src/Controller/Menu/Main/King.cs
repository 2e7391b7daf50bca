/*
 * King sprite on the menu. Its first frame and its animation are chosen by kingPattern, which the
 * prepare delegate and Perform both read.
 */
using ZennoVik;
using ZennoVik.Behaviour;
using ZennoVik.Component;
using System.Collections;
using UnityEngine;

namespace Controller.Menu.Main
{
    public class King : ZennoVik.Component.Sprite, IBase
    {
        public int kingPattern;

        public King()
        {
        }

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                imageName = string.Format("anim_king_{0:D2}_01", kingPattern);
                return true;
            };
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            // For example, pattern 2 starts from the image anim_king_02_01 and then animates the
            // anim_king_02 frames.
            SpriteAnimation.AddComponentTo(this, string.Format("anim_king_{0:D2}", kingPattern), 2);
        }

    }
}
