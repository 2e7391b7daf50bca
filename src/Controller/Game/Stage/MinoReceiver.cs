/*
 * Drop target that, on finger release, tells its own mino whether the mino being dragged on the
 * stage matches it, comparing against the stage's selectedMino.
 */
using UnityEngine;
using ZennoVik.Component;

namespace Controller.Game.Stage
{
    public class MinoReceiver : MinoAbstractRect
	{
		public override void Prepare ()
		{
			prepareDelegate += () => {
				return true;
			};
			
			base.Prepare();
		}

        public bool CheckMino()
        {
            // True only when the stage has a selected mino and IsSameMino accepts that mino's
            // setting; with nothing selected it returns false without calling IsSameMino.
            if (null != this.Root().containerGameStage.stage.selectedMino && this.mino.IsSameMino(this.Root().containerGameStage.stage.selectedMino.setting))
            {
                return true;
            }
            return false;
        }

        public void DidFingerUp(FingerUpEvent ev)
        {
            // Clearing dragging goes through the Stage setter, which re-registers colliders on the
            // conveyor minos before the drop result is handled.
            this.Root().containerGameStage.stage.dragging = false;
            if (this.CheckMino())
            {
                mino.DidDropCorrectMino();
                return;
            }
            mino.DidDropIncorrectMino();
            return;
        }
    }
}
