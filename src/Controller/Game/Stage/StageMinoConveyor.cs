/*
 * Belt of 13 conveyor items that carry minos. Prepare lays the items out 279 units apart, Show
 * slides the belt up into view, and StartConvey and StopConvey switch every item at once. Each
 * item moves itself. When one passes the left limit it calls PushList to append a fresh item at
 * the right end and ShiftList to drop the head of the list, so the list stays 13 long. Stage also
 * walks the list to switch mino colliders during pause and drag.
 */
using System.Collections.Generic;
using ZennoVik.Tween;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class StageMinoConveyor : StageAbstract
	{
		private const int BLOCK_NUMBER = 13;
		public List<StageMinoConveyorItem> stageMinoConveyorItemList = new List<StageMinoConveyorItem>();
		
		public void StartConvey()
		{
			foreach(StageMinoConveyorItem stageMinoConveyorItem in stageMinoConveyorItemList)
			{
				stageMinoConveyorItem.convey = true;
			}
		}
		
		public void StopConvey()
		{
			foreach(StageMinoConveyorItem stageMinoConveyorItem in stageMinoConveyorItemList)
			{
				stageMinoConveyorItem.convey = false;
			}
		}
		
		public void DisableAllItem()
		{
			foreach(StageMinoConveyorItem stageMinoConveyorItem in stageMinoConveyorItemList)
			{
				// Nothing here is null-checked, so every item must have its
				// StageMinoConveyorItemMino and mino when failure calls this.
				stageMinoConveyorItem.stageMinoConveyorItemMino.minoEnabled = false;
				stageMinoConveyorItem.stageMinoConveyorItemMino.RemoveAllCollider();
				stageMinoConveyorItem.stageMinoConveyorItemMino.mino.RemoveAllCollider();
				stageMinoConveyorItem.stageMinoConveyorItemMino.mino.DidDropIncorrectMino();
			}
		}
		
		public void HideMinoHighlightAll()
		{
			foreach(StageMinoConveyorItem stageMinoConveyorItem in stageMinoConveyorItemList)
			{
				if (null != stageMinoConveyorItem.stageMinoConveyorItemMino &&
				    null != stageMinoConveyorItem.stageMinoConveyorItemMino.mino)
					stageMinoConveyorItem.stageMinoConveyorItemMino.mino.HideMinoHighlight();
			}
		}
		
		public void ShiftList()
		{
			// Index 0 is dropped without checking which item left; this relies on items leaving in
			// list order, oldest first.
			stageMinoConveyorItemList.RemoveAt(0);
			
		}
		
		public void PushList()
		{			
			StageMinoConveyorItem stageMinoConveyorItem = Instantiate<StageMinoConveyorItem>();
			stageMinoConveyorItem.setting = this.setting;
			// Position 12 places the new item at x (12 - 5) × 279 = 1953, the right end of the
			// initial row.
			stageMinoConveyorItem.minoPosition = BLOCK_NUMBER - 1;
			stageMinoConveyorItem.convey = true;
			stageMinoConveyorItemList.Add(stageMinoConveyorItem);
		}
		
		public void RemoveFromStage()
		{
			// Lowers the belt from its current y to -800, starting after 0.5 s and taking 0.5 s
			// with a back-in ease.
			PositionY viewUp = gameObject.AddComponentOnce<PositionY>();
			viewUp.from = position.y;
			viewUp.to = -800f;
			viewUp.duration = 0.5f;
			viewUp.delay = 0.5f;
			viewUp.easeType = EaseType.easeInBack;
			viewUp.Run();
		}

		public override void Prepare ()
		{
			prepareDelegate += () => {
				// Each item checks for this exact parent name before recycling itself, so renaming
				// it stops the belt from refilling.
				name = "stage_mino_conveyor";
				scale = new Vector3(1, 1, 1);
				position = new Vector3(0, -850f, 0);
				
				//ミノが流れる初期化処理
				
				//最初から13番目まで描画する
				for (int i = 0; i < BLOCK_NUMBER; i++) {
					// Positions 0 to 12 give x from -1395 to 1953 in steps of 279.
					StageMinoConveyorItem stageMinoConveyorItem = Instantiate<StageMinoConveyorItem>();
					stageMinoConveyorItem.minoPosition = i;
					stageMinoConveyorItem.setting = this.setting;
					stageMinoConveyorItem.transform.parent = this.transform;
					stageMinoConveyorItemList.Add(stageMinoConveyorItem);
				}
				return true;
			};
			
			base.Prepare();
		}
		
		public void Show()
		{
			PositionY viewUp = gameObject.AddComponentOnce<PositionY>();
			// Rises from -850, the y set in Prepare, to -490 over 1 s after a 1.5 s delay; Stage
			// waits 3 s after calling this before conveying.
			viewUp.from = -850f;
			viewUp.to = -490f;
			viewUp.duration = 1f;
			viewUp.delay = 1.5f;
			viewUp.easeType = EaseType.easeOutBack;
			viewUp.Run();
		}
	}
}
