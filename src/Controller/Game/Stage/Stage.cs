/*
 * Runs one stage from entry to result. Prepare loads the current stage's setting and builds the
 * mino lines and conveyor, and Perform starts the intro. The clear and failure paths each chain
 * timed coroutines of voices and effects, ending in the next stage, the map, or a retry prompt.
 * isPaused and dragging are setters that switch colliders on the conveyor minos, so every pause,
 * result or drop also changes what can be touched. Map 5 differs throughout: it adds the Ready
 * intro and a time-limit bar whose expiry calls DidStageFailure, and it has its own clear
 * sequence.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using System;
using System.Collections;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class Stage : StageAbstract
	{
		//ステージのミノ候補のライン欄
		public StageMinoLines stageMinoLines;
		
		//ステージのミノが流れてくる欄、拡大するとき、dragging == trueでボックスコライダーを有効にする
		public StageMinoConveyor stageMinoConveyor;
		
		//ステージのタイトル
		public StageTitle stageTitle;
		
		//ステージクリア時に表示する花の演出
		public FlowerCircle flowerCircle;
		
		//タイムリミットのプログレスバー、timeLimitの変数で速度の差分あり
		public Progress progress;
		
		//レディ演出用のコンポーネント
		public Ready ready;
		
		//TIMEUPの演出
		public TimeUp timeUp;
		
		//画面を暗転させるためのコンポーネント
		public BlackOut blackOut;
		
		//スタンプを獲得するときに使う演出
		public EffectLong effectLong;
		
		//ステージをクリアすると得ることができるスタンプ
		public StampSeal stampSeal;
		
		//選択中のミノ＝ドラグ中のミノ
		public Mino selectedMino;
		
		//ステージがワールドから出るアニメーション中はクリアと失敗のコントロールを禁止する
		public bool isClearOrFailure = false;

		private bool _isPaused = false;
		
		/// <summary>
		/// Setting true removes the collider from every conveyor mino and false registers it again;
		/// items without a mino are skipped, and a missing or empty list means only the flag is
		/// stored.
		/// </summary>
		public bool isPaused
		{
			get
			{
				return _isPaused;
			}
			
			set
			{
				_isPaused = value;
				if( null != this.stageMinoConveyor && this.stageMinoConveyor.stageMinoConveyorItemList != null && 0 < this.stageMinoConveyor.stageMinoConveyorItemList.Count )
				{
					foreach( var stageMinoConveyorItem in this.stageMinoConveyor.stageMinoConveyorItemList )
					{
						if( null == stageMinoConveyorItem.stageMinoConveyorItemMino )
						{
							continue;
						}
						if( value )
						{
						    stageMinoConveyorItem.stageMinoConveyorItemMino.RemoveCollider();
						}else{
						    stageMinoConveyorItem.stageMinoConveyorItemMino.RegisterCollider();
						}
						
					}
				}
			}
		}
		
		private bool _dragging = false;
		
		/// <summary>
		/// Only a false value does anything beyond storing the flag: it re-registers the collider
		/// of every conveyor mino. The true branch is empty, and the flag is stored after the loop.
		/// </summary>
		public bool dragging {
			get {
				return _dragging;
			}
			set {
				if (null != this.stageMinoConveyor && this.stageMinoConveyor.stageMinoConveyorItemList != null && 0 < this.stageMinoConveyor.stageMinoConveyorItemList.Count ) {
					foreach (var stageMinoConveyorItem in this.stageMinoConveyor.stageMinoConveyorItemList ) {
						if (null == stageMinoConveyorItem.stageMinoConveyorItemMino )
							continue;
						if (true == value) {
						} else {
							stageMinoConveyorItem.stageMinoConveyorItemMino.RegisterCollider();
						}
					}
				}

				_dragging = value;
			}
		}
		
		public override void Prepare ()
		{
			prepareDelegate += () => {
				name = "stage";
				transform.localScale = new Vector3(1, 1, 1);
				
				//ステージがワールドに出てくるまでで精算処理を呼ばれないようにする
                isPaused = true;

				//ステージ情報をこの中に保存。ステージ遷移のパラメータ渡しも。
				this.setting = this.Root().stageSettingDictionary[this.Root().currentStageNumber];	
				
				// The conveyor does not exist yet when isPaused is set above, so that assignment
				// only stores the flag.
				stageMinoLines = Instantiate<StageMinoLines>();
				stageMinoLines.setting = this.setting;

				stageMinoConveyor = Instantiate<StageMinoConveyor>();
				// setting is assigned after Instantiate, and the conveyor hands it to its items in
				// its own prepare step, so it must be in place before that step runs.
				stageMinoConveyor.setting = this.setting;
				return true;
			};
			
			base.Prepare();
		}

		//ステージがスタートするときのアニメーション（5番目のマップだけ形が違う）
		public override IEnumerator Perform ()
		{
			yield return StartCoroutine(base.Perform());
			// DidStageStart is started, not awaited, so Perform finishes while the intro is still
			// playing.
			StartCoroutine(DidStageStart());
		}

		public IEnumerator DidStageStart()
		{
			Resources.UnloadUnusedAssets();
			// Unpausing re-registers the conveyor colliders right away, before the belt has been
			// shown.
			isPaused = false;
				
			// Map 5 creates the bar, waits 2.5 s, shows the title and belt, starts Ready, waits 3
			// s and then polls until Ready has destroyed itself. Other maps wait 3 s, show the
			// title and belt, and wait 3 s more, with no bar or Ready.
			if (5 == this.Root().currentMapNumber) {
				progress = Instantiate<Progress>();
				yield return new WaitForSeconds(2.5f);
				performed = true;
				
				stageTitle = Instantiate<StageTitle>();
				stageMinoConveyor.Show();
				
				ready = Instantiate<Ready>();
				yield return new WaitForSeconds (3f);
				
				while (null != ready) {
					yield return 0;
				}
				
				// A pause during the intro skips starting the bar, belt and king animation;
				// nothing in this coroutine starts them later.
				if (false == isPaused) {
					progress.ProgressStart ();
					stageMinoConveyor.StartConvey ();
					
					//ランダムアニメーションスタート
					StartCoroutine(this.Container().king.LoadRandom());
				}
			} else {
				yield return new WaitForSeconds(3f);
				performed = true;
				
				stageTitle = Instantiate<StageTitle>();
				stageMinoConveyor.Show();
				
				yield return new WaitForSeconds (3f);
				
				if (false == isPaused) {
					stageMinoConveyor.StartConvey ();
					
					//ランダムアニメーションスタート
					StartCoroutine(this.Container().king.LoadRandom());
				}
			}

			// blackOut holds whatever PauseStage or LoadEffectLong last stored; while paused it is
			// kept, so the pause overlay stays.
			if (false == isPaused && null != blackOut) {
				Destroy (blackOut.gameObject);
			}

			// The pause button becomes tappable only after the intro, whichever branch ran.
			this.Container().menuButton.menuButtonPause.tapEnabled = true;
			FlurryManager.logEvent(StringExtension.Sprintf("Game:{0:D2}:Start", this.Root().currentStageNumber));
		}

		//ステージクリア時の精算処理
		public IEnumerator DidStageClear()
		{
			// Being an iterator, DidStageClear runs only when started as a coroutine; all of its
			// work happens before its single yield break.
			this.Container().menuButton.menuButtonPause.tapEnabled = false;
			isPaused = true;
			stageMinoConveyor.StopConvey();
			stageMinoConveyor.HideMinoHighlightAll();
			this.Container().king.StopRandomAnimation();
			// Stopping the bar here keeps ProgressClip from calling DidStageFailure after the
			// clear.
			if (5 == this.Root().currentMapNumber)
				progress.ProgressStop();
			
			foreach (var minoBlock in GetComponentsInChildren<MinoBlock>())
			{
				// Resets every block's sortingOrder to 0, the same value PauseStage uses when
				// pausing.
				minoBlock.sortingOrder = 0;
			}
			
			foreach (var stageMinoLine in stageMinoLines.stageMinoLineList)
			{
				StartCoroutine(stageMinoLine.GlossAndParticle(true));
			}

			// Only stage 43 sends this count, and only while HTTP reports a connection.
			if (this.Root().currentStageNumber == 43 && HTTP.isConnected) {
				Utility.API.SendCountMaster ();
			}
			
			if (5 == this.Root().currentMapNumber) {
				// The clear sequence runs as its own coroutine, so this method returns without
				// waiting for it.
				StartCoroutine (StageClear05 ());
			} else {
				StartCoroutine (StageClearNormal ());
			}
			
			FlurryManager.logEvent(StringExtension.Sprintf("Game:{0:D2}:Clear", this.Root().currentStageNumber));
			
			yield break;
		}
		
		//ステージ失敗時の精算処理
		public void DidStageFailure()
		{
			// Highlights are hidden before the guard, so this line runs on every call, including
			// repeated ones.
			stageMinoConveyor.HideMinoHighlightAll();
			if (isClearOrFailure)
				return;
			// The flag is set before any work, so a second call, for example from the bar after it
			// has already failed once, returns here.
			isClearOrFailure = true;
			
			// An exception in these steps is logged and the remaining steps are skipped, but
			// finally still starts the failure sequence and logs the event.
			try {
				this.Container().menuButton.menuButtonPause.tapEnabled = false;
				progress.ProgressStop();
				isPaused = true;
				StartCoroutine(this.Container().king.LoadSad());
				if (null != selectedMino)
					selectedMino.DidDropIncorrectMino();
				stageMinoConveyor.DisableAllItem();
				stageMinoConveyor.StopConvey();
				this.Container().king.StopRandomAnimation();
			} catch(Exception e) {
				Debug.LogException(e);
				Debug.LogError(e.ToString());
			} finally {
				// Started by method name through Unity's string overload of StartCoroutine.
				StartCoroutine("StageFailure");
				FlurryManager.logEvent(StringExtension.Sprintf("Game:{0:D2}:Failure", this.Root().currentStageNumber));
			}
		}
		
		//ステージクリア時の精算処理（5番目以外のマップ）
		private IEnumerator StageClearNormal()
		{
			ResourceLoader.instance.PlayVoice("Stage/clear");
			yield return new WaitForSeconds(1.7f);
			// The clear voice gets at least 1.7 s, then this polls until it has finished.
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}
			
			try {
				// The long stamp effect is used only on the first clear of a stage with an entry
				// in monumentSettingDictionary. For example, clearedStageNumber 9 and
				// currentStageNumber 10 with an entry for 10 go long; replays and stages without
				// an entry go short.
				if (this.Root().clearedStageNumber < this.Root().currentStageNumber && this.Root().monumentSettingDictionary.ContainsKey(this.Root().currentStageNumber))
					StartCoroutine (this.LoadEffectLong ());
				else
					StartCoroutine (this.LoadEffectShort ());
			} catch(Exception e) {
				Debug.LogException(e);
				Debug.LogError(e.ToString());
				// After logging, the exception is rethrown, which ends this coroutine.
				throw e;
			}
		}
		
		//ステージクリア時の精算処理（5番目のマップ）
		private IEnumerator StageClear05()
		{
			// Timeline: success sound, 0.5 s, clear voice held at least 1.5 s and until it ends,
			// then the congratulations voice held at least 2 s and until it ends.
			ResourceLoader.instance.PlaySE("game_map_05_success");
			yield return new WaitForSeconds(0.5f);
			ResourceLoader.instance.PlayVoice("Stage/clear");
			yield return new WaitForSeconds(1.5f);
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}
			ResourceLoader.instance.PlayVoice("Stage/05_congratulations");
			yield return new WaitForSeconds(2f);
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}

			// Same long-or-short choice as StageClearNormal.
			if( this.Root().clearedStageNumber < this.Root().currentStageNumber && this.Root().monumentSettingDictionary.ContainsKey( this.Root().currentStageNumber ) )
			{
				StartCoroutine( this.LoadEffectLong() );
			}else{
				StartCoroutine( this.LoadEffectShort() );
			}
		}
		
		//ステージ失敗時の処理
		private IEnumerator StageFailure()
		{
			ResourceLoader.instance.PlaySE("game_map_05_failure");
			yield return new WaitForSeconds(0.5f);
			StartCoroutine(LoadEffectFailure());
		}
		
		//演出:次のステージ遷移
		private IEnumerator LoadEffectShort()
		{
			//クリア時の音楽を鳴らす
			ResourceLoader.instance.PlayBGM("game_clear_short", false);
			
			yield return new WaitForSeconds(2.0f);
			// clearedStageNumber is only raised here: clearing stage 12 with 10 recorded sets it
			// to 12, while replaying stage 5 leaves it at 10. The increment below must happen
			// before the ContainsKey check, which looks for the next stage, here 13.
			if (this.Root().clearedStageNumber < this.Root().currentStageNumber)
				this.Root().clearedStageNumber = this.Root().currentStageNumber;
			
			//ステージ番号を＋１するためのタイミング
			this.Root().currentStageNumber++;

			StartCoroutine(this.Container().king.LoadHappy());
			flowerCircle = Instantiate<FlowerCircle>();
			flowerCircle.RunEffect();

			yield return new WaitForSeconds(3f);
			StartCoroutine(this.Container().king.LoadPush());
       		// Both parts slide off while the king animates; the belt starts moving after its 0.5 s
       		// tween delay.
       		this.stageMinoConveyor.RemoveFromStage();
        	this.stageMinoLines.RemoveFromStage();

			yield return new WaitForSeconds(0.5f);
			ResourceLoader.instance.PlaySE("game_mino_lines_push");
			yield return new WaitForSeconds(1.5f);
			
			StartCoroutine(this.Container().king.LoadHappy());
			
			//次のステージが存在するかどうか
			if (this.Root().stageSettingDictionary.ContainsKey (this.Root().currentStageNumber)) {
				// Reached only when the incremented number has a setting; otherwise the last stage
				// has been cleared and the game returns to the map.
				this.Root().stageSetting = this.Root().stageSettingDictionary [this.Root().currentStageNumber];

                this.Root().PlayStageBGM();

                this.Root().ShowStageFromStage ();
			} else {
                this.Root().ToggleStageToMap (true, true);
			}
		}
		
		//演出:スタンプ獲得
		private IEnumerator LoadEffectLong()
		{
            ResourceLoader.instance.PlayBGM("game_clear_long", false);
			
			yield return new WaitForSeconds(2.0f);
			// Overwrites blackOut, which DidStageStart and PauseStage also use.
			blackOut = Instantiate<BlackOut>();
			yield return new WaitForSeconds(3f);
			// Created on the container, anchored middle-centre, rather than as a child of the
			// stage.
			this.effectLong = this.Container().Instantiate<EffectLong>(Anchor.Side.MiddleCenter);
			
			yield return new WaitForSeconds(3f);
			this.effectLong.LoadStamp();
			// Stage 51 on map 5 gets the 05_clear voice, other map-5 stages get get_trophy, and
			// every other map gets get_stamp.
			if(5 == this.Root().currentMapNumber)
			{
				if(51 == this.Root().currentStageNumber)
				{
					ResourceLoader.instance.PlayVoice("Stage/05_clear");
				}else{
					ResourceLoader.instance.PlayVoice("Stage/get_trophy");
				}
			}else{
				ResourceLoader.instance.PlayVoice("Stage/get_stamp");
			}
			yield return new WaitForSeconds(3f);
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}

            // Unlike LoadEffectShort, this path changes neither clearedStageNumber nor
            // currentStageNumber itself; it passes the stamp's seal to
            // ToggleStageToMapForEffectLong.
            this.Root().ToggleStageToMapForEffectLong( this.effectLong.stamp.stampSeal );
		}
		
		/// <summary>
		/// Failure sequence: it locks the lines, lowers the belt and shows TimeUp with voices, but
		/// makes no transition, so the stage stays on screen afterwards.
		/// </summary>
		private IEnumerator LoadEffectFailure()
		{
			yield return new WaitForSeconds(0.5f);
			// LockAllMino runs alongside this coroutine; the next wait is fixed and does not
			// depend on when LockAllMino finishes.
			StartCoroutine(stageMinoLines.LockAllMino());
			yield return new WaitForSeconds(1f);
			stageMinoConveyor.RemoveFromStage();
			yield return new WaitForSeconds(0.5f);
			ResourceLoader.instance.PlayVoice("Stage/05_sorry");
			timeUp = Instantiate<TimeUp>();
			yield return new WaitForSeconds(2.5f);
			while (ResourceLoader.instance.isPlayingVoice())
			{
				yield return 0;
			}
			ResourceLoader.instance.PlayVoice("Stage/05_once_more");
		}

		public void PauseStage(bool pauseState)
		{
            // The isPaused setter switches the conveyor colliders before the overlay and sorting
            // changes below.
            isPaused = pauseState;

			if (pauseState)
			{
				foreach (var minoBlock in GetComponentsInChildren<MinoBlock>())
				{
					minoBlock.sortingOrder = 0;
				}
				
				// The dim overlay is created on the container at z -80 and alpha 0.25, and is kept
				// in blackOut so resuming can destroy it.
				blackOut = this.Container().Instantiate<BlackOut>();
				blackOut.position = new Vector3(0, 0, -80);
				blackOut.alpha = 0.25f;
			}
			else
			{
				foreach (var minoBlock in GetComponentsInChildren<MinoBlock>())
				{
					// Blocks go back to sortingOrder 2 on resume.
					minoBlock.sortingOrder = 2;
				}

				if (null != blackOut)
				{
					UnityEngine.Object.Destroy(blackOut.gameObject);
				}
			}
		}
		
		public void DidFingerDown( FingerDownEvent ev )
		{
			if( null != this.selectedMino )
			{
				// At the start of a touch, the current selection is marked not selected.
				this.selectedMino.selected = false;
			}
		}
		
		public void DidFingerUp( FingerUpEvent ev )
		{
			dragging = false;
			// A mino still marked not selected at release goes back through DidDropIncorrectMino,
			// and the selection is cleared.
			if( null != this.selectedMino && false == this.selectedMino.selected )
			{
				Mino prevMino = this.selectedMino;
				prevMino.DidDropIncorrectMino( prevMino );
				this.selectedMino = null;
			}
		}
        
        public override void OnDestroy()
        {
            base.OnDestroy();
            // Writes out the PlayerPrefs values held in memory when the stage object is destroyed.
            PreviewLabs.PlayerPrefs.Flush();
        }
	}
}
