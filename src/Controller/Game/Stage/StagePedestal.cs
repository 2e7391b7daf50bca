/*
 * Sprite at the origin that uses the "Stage" atlas; no image name is set here.
 */
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class StagePedestal : ZennoVik.Component.Sprite, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>  {
                position = new Vector3(0.0f, 0.0f, 0.0f);
                atlasName = "Stage";
                return true;
            };

            base.Prepare();
        }
    }
}
