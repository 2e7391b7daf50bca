/*
 * A clipping panel the size of one row, 1395 by 279 (five 279-wide slots), placed in front at z
 * -10 and depth 45. It creates the gloss texture that sweeps across it, and the clipping shows
 * only the part that passes over the row.
 */
using UnityEngine;


using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
    public class StageMinoLineGloss : Panel, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>  {

                position = new Vector3(0.0f, 0.0f, -10.0f);
                scale = Vector3.one;

                depth          = 45;
                panel.clipping = UIDrawCall.Clipping.SoftClip;
                Clipping(new Vector2(0.0f, 0.0f), new Vector2(1395.0f, 279.0f));

                Instantiate<StageMinoLineGlossTexture>();

                return true;
            };

            base.Prepare();
        }
    }
}
