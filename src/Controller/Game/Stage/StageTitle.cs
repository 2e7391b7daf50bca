/*
 * Title group at y 550 and z -20. Its prepare step creates the ribbon sprite and the label that
 * shows the stage number.
 */
using Model;
using ZennoVik;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class StageTitle : ZennoVik.Component.Base, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>  {
                position = new UnityEngine.Vector3(0.0f, 550.0f, -20.0f);
                scale = UnityEngine.Vector3.one;

                Instantiate<StageTitleRibbon>();
                Instantiate<StageTitleLabel>();

                return true;
            };

            base.Prepare();
        }
    }
}
