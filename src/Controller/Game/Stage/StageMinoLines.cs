/*
 * Runs the whole board of rows. Prepare takes the name "stage_mino_lines", which the rows and
 * conveyor minos use to find it. It then creates setting.lineCount rows and slides the board in
 * from the right. The query methods check each row in turn and stop at the first one that decides
 * the answer. LockAllMino and RemoveFromStage play the end-of-stage effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using UnityEngine;
using Model;
using Controller;
using Controller.Game;

namespace Controller.Game.Stage
{

    public class StageMinoLines : StageAbstract
    {
        public List<StageMinoLine> stageMinoLineList = new List<StageMinoLine>();

        public override void Prepare()
        {
            prepareDelegate += () =>  {
                scale = new Vector3(1.0f, 1.0f, 1.0f);
                position = new Vector3(2000.0f, 45.0f, 0.0f);

                // Other classes find the board by this exact string through GameObject.Find, so
                // renaming it breaks them.
                name = "stage_mino_lines";

                for (int i = 0; i < setting.lineCount; i++) {
                    StageMinoLine stageMinoLine = Instantiate<StageMinoLine>();
                    stageMinoLine.setting = setting;
                    // Rows are numbered from 1. With lineCount 3, StageMinoLine places them at y
                    // -279, 0 and 279.
                    stageMinoLine.lineNumber = i + 1;

                    stageMinoLineList.Add(stageMinoLine);
                }

                {
                    PositionX positionX = gameObject.AddComponentOnce<PositionX>();
                    positionX.from  = 2000.0f;
                    positionX.to    = -130.0f;
                    positionX.duration   = 1.0f;
                    positionX.delay      = 0.5f;
                    // Slides from x 2000 to -130 over 1 second after a 0.5 second delay, with a
                    // bounce at the end.
                    positionX.easeType   = EaseType.easeOutBounce;
                    positionX.Run();
                }

                return true;
            };
            
            base.Prepare();
        }

        public bool HasSameMino(MinoSetting minoSetting)
        {
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                if(stageMinoLine.HasSameMino(minoSetting)) {
                    return true;
                }
            }
            return false;
        }

        public bool HasEmptyMino()
        {
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                if(stageMinoLine.HasEmptyMino()) {
                    return true;
                }
            }
            return false;
        }

        public bool HasSameEmptyMino(MinoSetting minoSetting)
        {
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                if(stageMinoLine.HasSameEmptyMino(minoSetting)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up list lengths rather than correct slots. For example, 3 full rows of 5 give 15.
        /// </summary>
        public int GetFilledMinoCount()
        {
            int filledCount = 0;
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                filledCount += stageMinoLine.stageMinoLineItemList.Count;
            }
            return filledCount;
        }

        /// <summary>
        /// Returns true when there are no rows.
        /// </summary>
        public bool IsCorrectAll()
        {
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                if(stageMinoLine.IsCorrectAll() == false) {
                    return false;
                }
            }
            return true;
        }

        public IEnumerator LockAllMino()
        {
            foreach(StageMinoLine stageMinoLine in stageMinoLineList) {
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.2f));
                // Each row's coroutine is started but not awaited, so rows lock at the same time;
                // this loop only staggers their start times.
                StartCoroutine(stageMinoLine.LockAllMino());
            }
            yield break;
        }

        public void RemoveFromStage() {
            PositionX positionX = gameObject.AddComponentOnce<PositionX>();
            // Starts from the current x, then slides off to -2400 after a 1 second delay.
            positionX.from  = position.x;
            positionX.to    = -2400;
            positionX.duration   = 1.0f;
            positionX.delay      = 1.0f;
            positionX.easeType   = EaseType.easeOutQuad;
            positionX.Run();
        }
    }
}
