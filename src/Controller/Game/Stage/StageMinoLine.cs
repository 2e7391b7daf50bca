/*
 * Builds one row of BOX_NUMBER_PER_LINE slots on the board and answers questions about them.
 * Prepare names the row from its number, places it vertically and fills it with randomly chosen
 * MinoSettings. While the board holds fewer items than there are settings, it re-rolls any setting
 * already used. The query methods check each StageMinoLineItem in turn and stop at the first one
 * that decides the answer. LockAllMino and GlossAndParticle are coroutines that play the effects
 * when a row is finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using UnityEngine;
using Model;
using Controller;
using Controller.Game;

namespace Controller.Game.Stage
{

    public class StageMinoLine : StageAbstract
    {
        public int lineNumber = 0;
        public List<StageMinoLineItem> stageMinoLineItemList = new List<StageMinoLineItem>();

        public const int BOX_NUMBER_PER_LINE = 5;

        public override void Prepare()
        {
            prepareDelegate += () =>  {
                
                // For example, lineNumber 3 gives "stage_mino_line_03".
                name = string.Format("stage_mino_line_{0:D2}", lineNumber);
                scale = new Vector3(1.0f, 1.0f, 1.0f);
                // Rows are 279 apart, with row 2 at the centre: row 1 sits at y -279, row 2 at 0
                // and row 3 at 279.
                position = new Vector3(0.0f, (lineNumber - 2) * 279, 0.0f);

                // Depends on the board object already carrying the name "stage_mino_lines", which
                // StageMinoLines sets before it creates its rows.
                StageMinoLines stageMinoLines  = GameObject.Find("stage_mino_lines").GetComponent<StageMinoLines>();

                for (int i = 0; i < BOX_NUMBER_PER_LINE; i++) {
                
                    int seed = UnityEngine.Random.Range(0, setting.minoSettingList.Count);
                    MinoSetting minoSetting = setting.minoSettingList[seed];

                    // 埋まってないのが多い場合、重複チェック
                    if(stageMinoLines.GetFilledMinoCount() < setting.minoSettingList.Count) {
                        // 重複していたらやり直し
                        if(stageMinoLines.HasSameMino(minoSetting) == true) {
                            // Decrementing i before continue retries the same slot with a fresh
                            // random setting.
                            i--;
                            continue;
                        }
                    }

                    StageMinoLineItem stageMinoLineItem = Instantiate<StageMinoLineItem>();
                    stageMinoLineItem.lineNumber = lineNumber;
                    stageMinoLineItem.minoPosition = i;
                    stageMinoLineItem.setting = setting;
                    stageMinoLineItem.minoSetting = minoSetting;
                    
                    stageMinoLineItemList.Add(stageMinoLineItem);
                }

                return true;
            };

            base.Prepare();
        }

        /// <summary>
        /// True if any slot has the same character and orientation, whether or not it is filled.
        /// </summary>
        public bool HasSameMino(MinoSetting minoSetting)
        {
            foreach(StageMinoLineItem stageMinoLineItem in stageMinoLineItemList) {
                if(stageMinoLineItem.IsSameMino(minoSetting)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A slot counts as empty when its mino is not yet correct.
        /// </summary>
        public bool HasEmptyMino()
        {
            foreach(StageMinoLineItem stageMinoLineItem in stageMinoLineItemList) {
                if(stageMinoLineItem.IsEmptyMino()) {
                    return true;
                }
            }
            return false;
        }

        public bool HasSameEmptyMino(MinoSetting minoSetting)
        {
            foreach(StageMinoLineItem stageMinoLineItem in stageMinoLineItemList) {
                if(stageMinoLineItem.IsSameEmptyMino(minoSetting)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true for an empty item list.
        /// </summary>
        public bool IsCorrectAll()
        {
            foreach(StageMinoLineItem stageMinoLineItem in stageMinoLineItemList) {
                if(stageMinoLineItem.IsCorrect() == false) {
                    return false;
                }
            }
            return true;
        }

        public IEnumerator LockAllMino()
        {
            foreach(StageMinoLineItem stageMinoLineItem in stageMinoLineItemList) {
                // Each slot waits a random 0.01 to 0.2 seconds before turning to stone, so the row
                // locks unevenly.
                yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.2f));
                stageMinoLineItem.mino.ShowMinoStone();
            }
            yield break;
        }
        
        /// <summary>
        /// Always shows the gloss sweep and plays the sound. Only with particle set does it add the
        /// star burst, which it keeps for 2 seconds and then destroys.
        /// </summary>
        public IEnumerator GlossAndParticle(bool particle)
        {
            StageMinoLineGloss stageMinoLineGloss = Instantiate<StageMinoLineGloss>();

            ResourceLoader.instance.PlaySE("game_mino_line_ok");

            // パーティクルあるほうとないほうがある
            if(particle) {
                StarParticleBox starParticleBox = Instantiate<StarParticleBox>();
                yield return new WaitForSeconds(2.0f);
                // Skips the destroy if the burst object is already gone, since Unity treats
                // destroyed objects as null.
                if(null != starParticleBox) {
                    UnityEngine.Object.Destroy(starParticleBox.gameObject);
                }
            }
            yield break;
        }
    }
}
