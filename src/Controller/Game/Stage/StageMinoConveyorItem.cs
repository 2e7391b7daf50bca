/*
 * One slot on the belt. It carries a StageMinoConveyorItemMino and moves itself left each fixed
 * step while conveying and while its mino is not being dragged. Past the left limit it makes the
 * parent belt refill, moves under the container, fades out, and destroys its minos and itself. The
 * convey flag also enables or disables the carried mino.
 */
using UnityEngine;
using ZennoVik;
using ZennoVik.Tween;

namespace Controller.Game.Stage
{
	public class StageMinoConveyorItem : StageAbstract
	{
		/// <summary>
		/// Multiplied by 10 in FixedUpdate, so an item moves 3.75 units per step and covers the
		/// 279-unit spacing in about 74 steps.
		/// </summary>
		private const float MOVE_SPEED = 0.375f;
		
		public StageMinoConveyorItemMino stageMinoConveyorItemMino;
		
		public int minoPosition;
		
		//ベルトコンベヤが動くかどうか
		private bool _convey = false;
		public bool convey {
			get {
				return _convey;
			}
			set {
				_convey = value;
				
				if (null != stageMinoConveyorItemMino) {
					if (_convey) {
						stageMinoConveyorItemMino.minoEnabled = true;
					} else {
						stageMinoConveyorItemMino.minoEnabled = false;
					}
				}
			}
		}
		
		public void FixedUpdate()
		{	
			// A slot whose mino is gone drops its dragging flag, so it starts moving again.
			if (null == stageMinoConveyorItemMino.mino)
				stageMinoConveyorItemMino.dragging = false;
				
			if (convey && false == stageMinoConveyorItemMino.dragging) {
				position = new Vector3 (position.x - MOVE_SPEED * 10, position.y, -20);
			}
			
			// The collider is added once while dragging and is not removed here afterwards.
			if (true == stageMinoConveyorItemMino.dragging) {
				//dragging中はコライダーを有効に
				this.gameObject.AddComponentOnce<BoxCollider2D>();
			}
			
			// The parent-name check and clearing convey make this block run once: afterwards the
			// parent is the container and movement stops.
			if (true == convey && "stage_mino_conveyor" == this.transform.parent.gameObject.name) {
				// The limit is -1694. The item starting at position 0 (x -1395) reaches it after
				// 80 steps, since 299 / 3.75 ≈ 79.7.
				if (position.x < -8470f * 0.2F) {
					convey = false;
					this.transform.parent.gameObject.GetComponent<StageMinoConveyor> ().PushList ();
					this.transform.parent.gameObject.GetComponent<StageMinoConveyor> ().ShiftList ();
					this.transform.parent = this.Container().transform;
					
					Alpha alpha = this.gameObject.AddComponentOnce<Alpha>();
					alpha.from = 1f;
					alpha.to = 0f;
					alpha.duration = 0.5f;
					// Once faded, the object is hidden first, then the carried mino, the slot mino
					// and the slot itself are destroyed.
					alpha.onCompleteCallback = delegate()
					{
						this.gameObject.SetActive(false);
						this.alpha = 0f;
						if (null != stageMinoConveyorItemMino.mino)
							Destroy (stageMinoConveyorItemMino.mino.gameObject);
						if (null != stageMinoConveyorItemMino)
							Destroy (stageMinoConveyorItemMino.gameObject);
						Destroy (this.gameObject);
					};
					alpha.Run();
				}
			}
		}
		
		public override void Prepare ()
		{
			prepareDelegate += () => {
				scale = new Vector3(1, 1, 1);
				// minoPosition and setting are read here, so the belt must assign them before this
				// delegate runs.
				position = new Vector2((minoPosition - 5) * 279, -20f);
				stageMinoConveyorItemMino = Instantiate<StageMinoConveyorItemMino>();
				stageMinoConveyorItemMino.setting = this.setting;
				return true;
			};
			
			base.Prepare();
		}
	}
}
