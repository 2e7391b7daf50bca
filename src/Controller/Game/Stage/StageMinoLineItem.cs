/*
 * Runs one slot in a row. Prepare places the slot by its position and builds a droppable Mino that
 * shows its box and ghost outline. The queries compare a MinoSetting by character and orientation
 * only, and they treat the mino's correct flag as "filled".
 */
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using Model;
using Controller;
using Controller.Game;

namespace Controller.Game.Stage
{
    public class StageMinoLineItem : StageAbstract
    {
        public Mino mino;
        public MinoSetting minoSetting;
        public int lineNumber = 0;
        /// <summary>
        /// Stays -1 until StageMinoLine assigns a slot index from 0 to 4.
        /// </summary>
        public int minoPosition = -1;

        public override void Prepare()
        {
            prepareDelegate += () =>  {
                scale = new Vector3(1.0f, 1.0f, 1.0f);
                // Slots are 278 apart, with slot 2 at the centre: slot 0 sits at x -556 and slot 4
                // at 556.
                position = new Vector3((minoPosition - 2) * 278, 0.0f, 0.0f);

                mino = Instantiate<Mino>();
                mino.lineNumber = lineNumber;
                mino.minoPosition = minoPosition;
                mino.setting = minoSetting;
                mino.droppable = true;

                mino.ShowMinoBox();
                mino.ShowMinoGhost();

                return true;
            };

            base.Prepare();
        }

        public bool IsSameMino(MinoSetting minoSetting)
        {
            if(this.minoSetting.character == minoSetting.character && this.minoSetting.orientation == minoSetting.orientation) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Empty means the mino has not yet been filled correctly.
        /// </summary>
        public bool IsEmptyMino()
        {
            if(false == mino.correct) {
                return true;
            }
            return false;
        }

        public bool IsSameEmptyMino(MinoSetting minoSetting)
        {
            // Matches only when the setting is the same and the slot is still open.
            if(this.minoSetting.character == minoSetting.character && this.minoSetting.orientation == minoSetting.orientation && false == mino.correct) {
                return true;
            }
            return false;
        }

        public bool IsCorrect()
        {
            return mino.correct;
        }
    }
}
