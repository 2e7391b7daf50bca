/*
 * Tappable king on the download screen. It loops an animation and, on each touch, plays a sound
 * and switches between the normal and the action animation.
 */
using System;
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Behaviour;
using UnityEngine;

namespace Controller.Top.Download
{
    public class King : ZennoVik.Component.Sprite , IBase
    {
        enum Mode
        {
            Normal = 0,
            Action = 1,
        }

        /// <summary>
        /// Starts at Normal, the enum's zero value.
        /// </summary>
        Mode mode;
        SpriteAnimation spriteAnimation;

        public override void Prepare()
        {
            prepareDelegate += delegate
            {
                return true;
			};
			base.Prepare ();
		}

        
        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            // 周期アニメ
            spriteAnimation = SpriteAnimation.AddComponentTo(this, "king_", 2);
        }

        public void DidFingerDown ( FingerDownEvent ev)
        {

			// Each finger down flips the mode. From Normal it plays top_button_01 and switches to
			// the action_ frames; from Action it plays top_button_02 and switches back to the
			// king_ frames. spriteAnimation is set in Perform, so this relies on Perform having
			// run.
			switch ( mode )
			{
			case Mode.Normal :
				ResourceLoader.instance.PlaySE("top_button_01");
				mode = Mode.Action;
				spriteAnimation.imageNamePrefix = "action_";
				break;
			case Mode.Action :
				ResourceLoader.instance.PlaySE("top_button_02");
				mode = Mode.Normal;
				spriteAnimation.imageNamePrefix = "king_";
				break;
			}
        }
	}
}
