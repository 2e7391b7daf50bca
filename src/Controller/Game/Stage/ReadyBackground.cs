/*
 * Texture drawn behind the ready texts; its prepare step sets nothing, so it keeps the base
 * Texture defaults.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Game.Stage
{
    public class ReadyBackground : ZennoVik.Component.Texture, IBase
    {
        public override void Prepare()
        {
            this.prepareDelegate += () => true;
            base.Prepare();
        }
    }

}
