/*
 * Particle for the green part of the cone stars. Neither Prepare nor Perform adds anything of its
 * own beyond the base Particle.
 */
using UnityEngine;

using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StarParticleConeGreen : ZennoVik.Component.Particle, IBase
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
        }
    }
}
