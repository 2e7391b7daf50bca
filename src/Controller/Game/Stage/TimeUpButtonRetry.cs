/*
 * Retry button, mirroring the retire button at the lower left. A tap disables both time-up
 * buttons, raises the king's nowLoading flag and starts LoadGood. A Retry sequence then waits for
 * that flag to clear before it restores the current stage's settings, restarts stage music and
 * reloads the stage in its existing container.
 */
using UnityEngine;
using Controller.Main;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Game.Stage
{
	public class TimeUpButtonRetry : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(-460f, -400f, -100f);
					alpha = 0f;
					atlasName = "GameStage";
					imageName = "btn_retry";
					
					Alpha fadeIn = gameObject.AddComponentOnce<Alpha>();
					fadeIn.from = 0f;
					fadeIn.to = 1f;
					fadeIn.duration = 0.5f;
					fadeIn.onCompleteCallback = ()=>
					{
						gameObject.AddComponentOnce<BoxCollider2D>();
					};
					fadeIn.Run();
					
					return (true);
				}
			;
			
			base.Prepare();
		}
		
		public void DidSingleTap(TapGesture gesture)
		{
			this.Container().stage.timeUp.timeUpButtonRetire.gameObject.RemoveComponent<BoxCollider2D>();
			this.Container().stage.timeUp.timeUpButtonRetry.gameObject.RemoveComponent<BoxCollider2D>();
			// The flag is set before the coroutine starts so the wait below cannot pass early.
			this.Container().king.nowLoading = true;
			
			PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0f);
			StartCoroutine(this.Container().king.LoadGood());
			
			sequence.InitOrLoad("Retry")
				.WaitForResult(()=>
			{
				return !this.Container().king.nowLoading;
			})
				.Add(()=>
			{
				// This throws KeyNotFoundException if currentStageNumber has no entry in the
				// dictionary.
				this.Root().stageSetting = this.Root().stageSettingDictionary[this.Root().currentStageNumber];
				
				this.Root().PlayStageBGM();
				this.Root().ShowStageFromStage();
			})
				.Run();
		}
	}
}
