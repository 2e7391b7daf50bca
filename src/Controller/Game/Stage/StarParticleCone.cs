/*
 * Rect that waits until it has a parent transform and then creates the blue, green and red cone
 * star emitters.
 */
using UnityEngine;

using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StarParticleCone : ZennoVik.Component.Rect, IBase
    {

        public override void Prepare()
        {
            prepareDelegate += () => {
                return true;
            };
            
            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            // 設置待ち
            while(null == transform.parent) {
                yield return new WaitForSeconds(0.05f);
            }

            Instantiate<StarParticleConeBlue>();
            Instantiate<StarParticleConeGreen>();
            Instantiate<StarParticleConeRed>();

            yield return 0;
        }
    }
}
