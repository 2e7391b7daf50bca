/*
 * Rect that, once the base Perform finishes, creates the blue, green and red star particle
 * emitters. StageMinoLine.GlossAndParticle destroys it after 2 seconds.
 */
using UnityEngine;

using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StarParticleBox : ZennoVik.Component.Rect, IBase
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

            Instantiate<StarParticleBoxBlue>();
            Instantiate<StarParticleBoxGreen>();
            Instantiate<StarParticleBoxRed>();
        }
    }
}
