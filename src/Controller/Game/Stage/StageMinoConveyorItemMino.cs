/*
 * Runs one draggable mino on the conveyor. Prepare resets the placement, and Perform picks a
 * random MinoSetting, checking it against the board found by the name "stage_mino_lines". If a
 * pick is accepted, Perform builds the Mino and turns on dragging. Finger down makes this mino the
 * stage-wide selection, drops any other selected mino as incorrect, widens the hit box and
 * highlights the mino. Finger move makes the mino follow the finger, and finger up shrinks the hit
 * box back. Down and up must come in pairs, because one multiplies the collider size by 10 and the
 * other divides it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using Model;

namespace Controller.Game.Stage
{
    public class StageMinoConveyorItemMino : StageAbstract
    {
        /// <summary>
        /// Stays null until Perform accepts a setting; the finger handlers check for null before
        /// using it.
        /// </summary>
        public Mino mino;
        /// <summary>
        /// Set by the first accepted move. After that, later moves skip the selected check, because
        /// DidFingerMove clears mino.selected itself.
        /// </summary>
        private bool isMoved = false;
        [HideInInspector]
        public bool dragging;
        [HideInInspector]
        public bool draggable = false;
        /// <summary>
        /// When false, every finger handler and RegisterCollider return at once; Prepare sets it
        /// back to true.
        /// </summary>
        public bool minoEnabled = true;

        public override void Prepare()
        {
            prepareDelegate += () =>  {
                minoEnabled = true;

                position = new Vector3(0.0f, 0.0f, -50.0f);
                scale = Vector3.one;

                depth = 5;

                return true;
            };

            base.Prepare();
        }

        public override IEnumerator Perform()
        {
            yield return StartCoroutine(base.Perform());

            RegisterCollider();

            // A single integer from 0 to 3, drawn once for the whole loop. When
            // (int)setting.dummyRatio <= dummySeed, picks that fit no empty slot are rejected. For
            // example, with dummyRatio 2, seeds 2 and 3 force a fitting pick, while seeds 0 and 1
            // accept any pick.
            int dummySeed = Random.Range(0, 4);

            MinoSetting minoSetting = null;
            // The loop runs only while some slot is not yet correct. With no empty slot,
            // minoSetting stays null and Perform ends below without building a mino, so draggable
            // stays false.
            while(GameObject.Find("stage_mino_lines").GetComponent<StageMinoLines>().HasEmptyMino()) {
                int settingSeed = Random.Range(0, setting.minoSettingList.Count);
                minoSetting = setting.minoSettingList[settingSeed];
                
                // ダミーミノを使わない場合、空きマスに合わないミノはやり直し
                if(GameObject.Find("stage_mino_lines").GetComponent<StageMinoLines>().HasSameEmptyMino(minoSetting) == false && (int)setting.dummyRatio <= dummySeed) {
                    continue;
                }
                break;
            }
            if(null == minoSetting) {
                yield break;
            }
            
            // The mino is built only after the setting is chosen, and the setting is given to it
            // before ShowMinoBlock.
            mino = Instantiate<Mino>();
            mino.setting = minoSetting;
            mino.ShowMinoBlock(5);

            draggable = true;

            yield return 0;
        }

        public void DidFingerMove(FingerMotionEvent ev)
        {            
            if(minoEnabled == false) {
                return;
            }
            // すでにドラッグアウトしていればとりあえず色々回避
            if(isMoved == false) {
                // このミノオブジェクトがStageのselectedでなければ何もしない（例えば、集中線などの上で動かしているときなど）
                // また、このミノがselectedであればこのミノは必ず動かせる。
                if(null == mino || false == mino.selected) {
                    return;
                }
            }

            // もしタワーにすでにこのミノが入っていたら親を外してから動かす
            if(null != this.Container()) {
                // Reparents to the container, so the world position set below is kept relative to
                // it while dragging.
                transform.parent = this.Container().transform;
            }
            // Clearing selected and setting isMoved together lets the next move pass the check
            // above even though selected is now false.
            mino.selected = false;
            isMoved = true;
            mino.HideMinoHighlight();

            // 指に応じて移動する
            Vector3 cp = this.Root().FindCamera().GetComponent<Camera>().ScreenToWorldPoint(ev.Position);
            // Only x and y follow the finger; z is held at -0.2 for the whole drag.
            transform.position = new Vector3(cp.x, cp.y, -0.2f);
        }

        public void DidFingerDown(FingerDownEvent ev)
        {
            if(minoEnabled == false) {
                return;
            }
            if(null == mino || null == GameObject.Find("stage_mino_conveyor") || null == GameObject.Find("stage_mino_conveyor").GetComponent<StageMinoConveyor>()) {
                return;
            }
            // Any finger other than index 0, such as a second touch, drops the mino as incorrect
            // and skips selection.
            if(0 < ev.Finger.Index) {
                mino.DidDropIncorrectMino(mino);
                return;
            }
            // 別のが選択されていたらそいつを不正解判定して戻す
            if(null != this.Root().containerGameStage.stage.selectedMino) {
                if(this.Root().containerGameStage.stage.selectedMino.selected) {
                    // このミノ以外だ
                    this.Root().containerGameStage.stage.selectedMino.DidDropIncorrectMino();
                }
            }
            
            mino.BringToFront();

            // 当たり判定を広げる
            boxColliderSize *= 10.0f;

            dragging = true;

            // 反転解除
            mino.selected = true;
            
            // Clears every conveyor highlight first, so only this mino ends up highlighted.
            GameObject.Find("stage_mino_conveyor").GetComponent<StageMinoConveyor>().HideMinoHighlightAll();
            if(null != mino) {
                mino.ShowMinoHighlight();
            }

            // Stored stage-wide, so the next finger down on another mino finds this one and drops
            // it.
            this.Root().containerGameStage.stage.selectedMino = mino;
        }

        public void DidFingerUp(FingerUpEvent ev)
        {
            if(minoEnabled == false) {
                return;
            }

            // 当たり判定を戻す
            boxColliderSize /= 10.0f;

            RemoveAllCollider();
            dragging = false;
        }

        public void RegisterCollider() {
            if(minoEnabled == false) {
                return;
            }
            BoxCollider2D boxCollider2D = gameObject.AddComponentOnce<BoxCollider2D>();
            boxCollider2D.isTrigger = true;
            boxCollider2D.offset = new Vector2(0.0f, 0.0f);
            // A 279 square, the same step StageMinoLine uses between rows.
            boxCollider2D.size = new Vector3(279.0f, 279.0f);
            boxColliderCenter = Vector3.zero;
            boxColliderSize = new Vector3(279.0f, 279.0f, 279.0f);
        }
        public void RemoveCollider() {
        }
    }
}
