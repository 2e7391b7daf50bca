/*
 * Background texture for the stamp. At z 1 it sits further back than the seal, which is at -200.
 */
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class StampPaper : ZennoVik.Component.Texture, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>
            {
                position = new Vector3(0.0f, 0.0f, 1.0f);
                imageName = "Game/message_paper_background";
                return true;
            };
            
            base.Prepare();
        }
    }
}
