/*
 * Sprite whose prepare step sets nothing, so its placement and image are left to the base Sprite
 * or to whoever creates it.
 */
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class StampMessage01 : ZennoVik.Component.Sprite, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () => {
                return true;
            };
            
            base.Prepare();
        }
    }
}
