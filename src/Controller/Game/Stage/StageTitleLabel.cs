/*
 * Label that shows the current stage number at font size 55.
 */
using UnityEngine;

using ZennoVik;
using ZennoVik.Component;
using Model;

namespace Controller.Game.Stage
{
    public class StageTitleLabel : ZennoVik.Component.Label, IBase
    {
        public override void Prepare()
        {
            prepareDelegate += () =>  {
                position = new Vector3(0.0f, -5.0f, -1.0f);
                scale = Vector3.one;
                fontSize = 55;
                
                // Map 5 uses its own prefix and subtracts 43, so stage 44 is shown as 1.
                if(this.Root().currentMapNumber == 5) {
                    text = string.Format("进阶关卡{0}", this.Root().currentStageNumber - 43);
                }
                else
                {
                    text = string.Format("关卡{0}", this.Root().currentStageNumber);
                }
                return true;
            };
            
            base.Prepare();
        }
    }
}
