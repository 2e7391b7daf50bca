/*
 * Countdown fill of the time-limit bar: a soft-clipped panel holding the mask sprite. FixedUpdate
 * slides the clip region left at a rate set by the stage's timeLimit until the region has fully
 * left the sprite, then reports failure to the stage. The isProgress flag, toggled by Progress,
 * gates the whole countdown.
 */
using ZennoVik.Component;
using System.Collections;
using UnityEngine;

namespace Controller.Game.Stage
{
	public class ProgressClip : Panel, IBase
	{
		/// <summary>
		/// Per-step scale on the timeLimit speed: LOW moves the clip 0.05 units, MEDIUM 0.1 and
		/// HIGH 0.15 per fixed step.
		/// </summary>
		private const float SPEED_WEIGHT = 0.05f;
		
		public bool isProgress = false;
		private ProgressMask mask;
		
		public override void Prepare ()
		{
			prepareDelegate += () => {
				position = new Vector3(76, -1, -20);
				scale = Vector3.one;
				return true;
			};
			
			base.Prepare();
		}
		
		public override IEnumerator Perform ()
		{
			yield return StartCoroutine(base.Perform());
			// Zero softness gives the soft clip a hard edge, so the fill ends sharply.
			panel.clipping = UIDrawCall.Clipping.SoftClip;
			panel.clipSoftness = Vector2.zero;
			mask = Instantiate<ProgressMask>();
			yield break;
		}
		
		public void FixedUpdate()
		{
			
			// mask is created in Perform, so isProgress must not become true before Perform has
			// finished.
			if (isProgress)
			{
				float speed = 0;
				mask.alpha = 1f;
				// A timeLimit other than the three listed leaves speed at 0, so the bar never
				// moves and failure is never raised.
				switch(this.Root().containerGameStage.stage.setting.timeLimit)
				{
				    case Model.StageSetting.TimeLimit.LOW:
						speed = 1f;
						break;
				    case Model.StageSetting.TimeLimit.MEDIUM:
						speed = 2f;
						break;
				    case Model.StageSetting.TimeLimit.HIGH:
						speed = 3f;
						break;
				}
				panel.clipOffset = new Vector2(mask.sprite.localSize.x, position.y);
				// Only x moves; width and height are reset to the mask size each step. For
				// example, with a mask 300 units wide at MEDIUM and x starting at 0, x passes -300
				// after a little over 3000 steps.
				panel.baseClipRegion = new Vector4(panel.baseClipRegion.x - speed * SPEED_WEIGHT, panel.baseClipRegion.y, mask.sprite.localSize.x, mask.sprite.localSize.y);
				// Once the left edge has moved more than a full mask width, isProgress is cleared
				// before DidStageFailure, so failure is sent only once.
				if(panel.baseClipRegion.x < -1f * mask.sprite.localSize.x)
				{
					isProgress = false;
					this.Root().containerGameStage.stage.DidStageFailure();
				}
			}
		}
	}
}
