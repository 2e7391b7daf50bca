/*
 * A mino panel, used both as a target slot in a stage line and as a piece the player drags. Its
 * visual layers (box, ghost, block, highlight, stone) are child objects created on demand from its
 * setting. A dropped piece is handled by the slot's DidDropCorrectMino or by DidDropIncorrectMino.
 * Both read and clear stage.selectedMino, shared state held by the stage, and both destroy the
 * dragged piece and, if it came from the conveyor, its holder. A correct drop also checks whether
 * its line or the whole stage is now complete and plays the matching effect.
 */
using UnityEngine;
using System.Collections;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Behaviour;

namespace Controller.Game.Stage
{
	public class Mino : MinoAbstractPanel
	{
		public MinoReceiver minoReceiver;
		public MinoBox      minoBox;
		public MinoBlock    minoBlock;
		public MinoGhost    minoGhost;
		public MinoHighlight minoHighlight;
		public MinoStone    minoStone;
		public MinoGloss    minoGloss;

		public int lineNumber; // 理想となるライン
		public int minoPosition; // 理想となる課題欄の位置

		/// <summary>
		/// correct turns true only after a correct drop onto this slot.
		/// </summary>
		public bool correct    = false;
		public bool selected   = false;
		public bool clickable  = false;
		public bool dragging;

		bool _droppable;

		/// <summary>
		/// True when a UIDragObject is attached; setting false does nothing, so dragging cannot be
		/// switched off through this property.
		/// </summary>
		public bool draggable
		{
			get
			{
				if(null != this.gameObject.GetComponent<UIDragObject>())
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			set
			{
				if(value)
				{
					var uiDragObject = this.gameObject.AddComponentOnce<UIDragObject>();
					uiDragObject.dragEffect = UIDragObject.DragEffect.None;
					uiDragObject.target     = this.transform;
				}
			}
		}

		public bool droppable
		{
			get
			{
				return this._droppable;
			}
			set
			{
				// Setting true creates the MinoReceiver only once; setting false keeps the
				// receiver and only clears the flag.
				if(value && null == this.minoReceiver)
				{
					this.minoReceiver = Instantiate<MinoReceiver>(); 
				}

				this._droppable = value;
			} 
		}

		public override void Prepare()
		{
			prepareDelegate += () =>
			{
				this.scale    = new Vector3(1.0f, 1.0f, 1.0f);
				this.position = new Vector3(0f, 0f, 0f);
				this.correct  = false;
				this.selected = false;
				
				return true;
			}
			;
			
			base.Prepare();
		}

		override protected bool IsRotatable()
		{
			return false;
		}

		/// <summary>
		/// Each Show method instantiates a new layer and assigns it to the field, so the field
		/// always points at the newest layer.
		/// </summary>
		public void ShowMinoBox()
		{
			this.minoBox         = Instantiate<MinoBox>();
			this.minoBox.setting = this.setting;
		}
	
		public void HideMinoBox()
		{
			if(null != this.minoBox)
			{
				// Deactivating first hides the box at once, since Unity's Destroy only takes
				// effect at the end of the frame.
				this.minoBox.gameObject.SetActive(false);
				Destroy(this.minoBox.gameObject);
				this.minoBox = null;
			}
		}

		/// <summary>
		/// Toggle methods hide the layer when it exists and is active, and otherwise create a new
		/// one.
		/// </summary>
		public void ToggleMinoBox()
		{
			if(null != this.minoBox && this.minoBox.gameObject.activeSelf)
			{
				this.HideMinoBox();
			}
			else
			{
				this.ShowMinoBox();
			}
		}

		public void ShowMinoGhost()
		{
			this.minoGhost         = Instantiate<MinoGhost>();
			this.minoGhost.setting = this.setting;
		}

		public void HideMinoGhost()
		{
			if(null != this.minoGhost)
			{
				Destroy(this.minoGhost.gameObject);
				this.minoGhost = null;
			}
		}

		public void ToggleMinoGhost()
		{
			if(null != this.minoGhost && this.minoGhost.gameObject.activeSelf)
			{
				this.HideMinoGhost();
			}
			else
			{
				this.ShowMinoGhost();
			}
		}

		public void ShowMinoBlock()
		{
			this.minoBlock         = Instantiate<MinoBlock>();
			this.minoBlock.setting = this.setting;
		}
		
		public void ShowMinoBlock(int depth)
		{
			this.minoBlock         = Instantiate<MinoBlock>();
			this.minoBlock.setting = this.setting;
			this.minoBlock.depth   = depth;
		}

		public void HideMinoBlock()
		{
			if(null != this.minoBlock)
			{
				Destroy(this.minoBlock.gameObject);
				this.minoBlock = null;
			}
		}
		
		public void ToggleMinoBlock()
		{
			if(null != this.minoBlock && this.minoBlock.gameObject.activeSelf)
			{
				this.HideMinoBlock();
			}
			else
			{
				this.ShowMinoBlock();
			}
		}

		public void ShowMinoHighlight()
		{
			this.minoHighlight         = Instantiate<MinoHighlight>();
			this.minoHighlight.setting = this.setting;
		}

		public void HideMinoHighlight()
		{
			if(null != this.minoHighlight)
			{
				Destroy(this.minoHighlight.gameObject);
				this.minoHighlight = null;
			}
		}
		
		public void ToggleMinoHighlight()
		{
			if(null != this.minoHighlight && this.minoHighlight.gameObject.activeSelf)
			{
				this.HideMinoHighlight();
			}
			else
			{
				this.ShowMinoHighlight();
			}
		}

		/// <summary>
		/// The stone takes the place of the block, whose object is destroyed first.
		/// </summary>
		public void ShowMinoStone()
		{
			if(null != this.minoBlock)
			{
				Destroy(this.minoBlock.gameObject);
			}

			this.minoStone         = Instantiate<MinoStone>();
			this.minoStone.setting = this.setting;
		}

		public void HideMinoStone()
		{
			if(null != this.minoStone)
			{
				Destroy(this.minoStone.gameObject);
				this.minoStone = null;
			}
		}
		
		public void ToggleMinoStone()
		{
			if(null != this.minoStone && this.minoStone.gameObject.activeSelf)
			{
				this.HideMinoStone();
			}
			else
			{
				this.ShowMinoStone();
			}
		}

		/// <summary>
		/// Two minos match when character and orientation agree; design is not compared.
		/// </summary>
		public bool IsSameMino(Model.MinoSetting setting)
		{
			if(this.setting.character == setting.character &&
			   this.setting.orientation == setting.orientation)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The star particle is removed after 2 seconds, while the gloss object is left in place.
		/// </summary>
		public IEnumerator GlossAndParticle()
		{
			Instantiate<MinoGloss>();
			StarParticleCone gloss = Instantiate<StarParticleCone>();

			// ディゾルブ用パーティクルを出す
			yield return new WaitForSeconds(2f);
			
			Destroy(gloss.gameObject);
		}

		public void DidDropCorrectMino()
		{
			StartCoroutine(DidDropCorrectMinoCoroutine());
		}

		// 置いた時の処理
		public IEnumerator DidDropCorrectMinoCoroutine()
		{
			// Runs on the slot receiving the drop; when stage.selectedMino holds no piece, nothing
			// happens.
			if(null != IBaseExtensions.Root(this).containerGameStage.stage.selectedMino)
			{
				this.droppable      = false;
				this.correct        = true;
				var selectedMino    = this.Root().containerGameStage.stage.selectedMino;
				// Clearing the shared selection first keeps a second drop or a finger-up cancel
				// from handling the same piece.
				IBaseExtensions.Root(this).containerGameStage.stage.selectedMino = null;

				ZennoVik.ResourceLoader.instance.PlaySE("game_mino_ok");

				// The receiver loses its BoxCollider2D, so it no longer takes part in 2D physics
				// hits.
				minoReceiver.gameObject.RemoveComponent<BoxCollider2D>();
				
				// The dragged piece's block turns invisible at once, and the slot shows its own
				// block in its place.
				selectedMino.minoBlock.sprite.alpha = 0;
				this.ShowMinoBlock();
				this.HideMinoGhost();

				// Waits frame by frame until this slot has a block and no ghost before judging the
				// line.
				while(null == this.minoBlock || null != this.minoGhost)
				{
					yield return 0;
				}

				// 最後の一段が埋まった場合、
				// エフェクトを最終ライン全体で出す
				if(GameObject.Find("stage_mino_lines").GetComponent<StageMinoLines>().IsCorrectAll())
				{
					// ステージクリア処理
					if(false == IBaseExtensions.Root(this).containerGameStage.stage.isClearOrFailure)
					{
						// isClearOrFailure guards the clear, so DidStageClear starts only once
						// even if another drop also completes the stage.
						IBaseExtensions.Root(this).containerGameStage.stage.isClearOrFailure = true;
						IBaseExtensions.Root(this).containerGameStage.stage.StartCoroutine("DidStageClear");
					}
				}
				else if(GameObject.Find(string.Format("stage_mino_line_{0:D2}", this.lineNumber)).GetComponent<StageMinoLine>().IsCorrectAll())
				{
					// 最後の一個ならラインエフェクトを出す
					GameObject.Find(string.Format("stage_mino_line_{0:D2}", this.lineNumber)).GetComponent<StageMinoLine>().StartCoroutine("GlossAndParticle",false);
				}
				else
				{
					// ミノエフェクトを出す
					StartCoroutine(GlossAndParticle());
				}

				// 空欄だった場合の処理
				// なければミノをコンベアから削除
				if(selectedMino.transform.parent.gameObject.HasComponent<StageMinoConveyorItemMino>())
				{
					// A piece taken from the conveyor leaves an empty holder; its
					// StageMinoConveyorItemMino is removed and the holder is destroyed after 1
					// second.
					selectedMino.transform.parent.gameObject.RemoveComponent<StageMinoConveyorItemMino>();
					Destroy(selectedMino.transform.parent.gameObject, 1f);
				}

				// The piece itself is destroyed now, while its conveyor holder goes a second
				// later.
				Destroy(selectedMino.gameObject);
				selectedMino        = null;
			}
			yield break;
		}

		public void DidDropIncorrectMino()
		{
			DidDropIncorrectMino(null);
		}
		
		public void DidDropIncorrectMino(Mino mino)
		{
			StartCoroutine(DidDropIncorrectMinoCoroutine(mino));
		}

		// 置いた時ミノが違った時の処理
		private IEnumerator DidDropIncorrectMinoCoroutine(Mino mino)
		{
			// Called without a piece, as from a finger-up cancel, it takes and clears
			// stage.selectedMino.
			if(null == mino)
			{
				mino                = IBaseExtensions.Root(this).containerGameStage.stage.selectedMino;
				IBaseExtensions.Root(this).containerGameStage.stage.selectedMino = null;
			}
			
			if(null == mino)
			{
				// ミノがお城の外に出たエラー帳に出ないように応急処置
				// ミノが置けたかどうかのチェック処理のバグ
				yield break;
			}

			mino.RemoveAllCollider();
			
			ZennoVik.ResourceLoader.instance.PlaySE("game_mino_ng");

			if(null != mino.minoHighlight)
			{
				Destroy(mino.minoHighlight.gameObject);
			}

			var minoAlphaTween     = mino.minoBlock.gameObject.AddComponentOnce<ZennoVik.Tween.Alpha>();
			minoAlphaTween.from    = 1;
			minoAlphaTween.to      = 0;
			minoAlphaTween.duration= 0.5f;
			minoAlphaTween.Run();
			
			// The piece flies sideways by up to 200 units either way and drops 225 to 300 units
			// while the block fades. For example, random 0.5 moves x by -100 and randomY 0.8 moves
			// y down 240, both over 0.5 seconds.
			float random            = UnityEngine.Random.Range(-1.0f, 1.0f);
			var minoTweenX          = mino.gameObject.AddComponentOnce<ZennoVik.Tween.PositionX>();
			minoTweenX.from         = mino.position.x;
			minoTweenX.to           = mino.position.x + (-200 * random);
			minoTweenX.duration     = 0.5f;
			minoTweenX.easeType     = ZennoVik.Tween.EaseType.linear;
			minoTweenX.Run();
			
			float randomY           = UnityEngine.Random.Range(0.75f, 1.0f);
			var minoTweenY          = mino.gameObject.AddComponentOnce<ZennoVik.Tween.PositionY>();
			minoTweenY.from         = mino.position.y;
			minoTweenY.to           = mino.position.y - (300 * randomY);
			minoTweenY.duration     = 0.5f;
			minoTweenY.easeType     = ZennoVik.Tween.EaseType.easeInBack;
			minoTweenY.Run();

			// 空欄だった場合の処理
			// なければミノをコンベアから削除
			if(mino.transform.parent.gameObject.HasComponent<StageMinoConveyorItemMino>())
			{
				mino.transform.parent.gameObject.RemoveComponent<StageMinoConveyorItemMino>();
				Destroy(mino.transform.parent.gameObject, 1f);
			}

			// The 1-second delay lets the 0.5-second fade and fall finish before the piece is
			// destroyed.
			Destroy(mino.gameObject, 1f);
			
			yield break;
		}

		/// <summary>
		/// Needs a block layer, which it lifts above the other layers.
		/// </summary>
		public void BringToFront()
		{
			this.minoBlock.BringToFront();
		}
	}//class
}//namespace
