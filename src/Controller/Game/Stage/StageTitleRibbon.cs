/*
 * Ribbon sprite at the origin, taken from the "GameStage" atlas.
 */
using Model;
using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class StageTitleRibbon : Sprite, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>  {
                position = UnityEngine.Vector3.zero;
                atlasName = "GameStage";
                imageName = "img_stage_title_ribbon";
                
                return true;
            };

            base.Prepare();
        }
    }
}
