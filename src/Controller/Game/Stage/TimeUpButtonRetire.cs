/*
 * Retire button on the time-up screen. It fades in at the lower right and becomes tappable once
 * the fade ends. A tap disables both time-up buttons and runs Transition, which closes the
 * curtain, moves the stage off-screen and hands over to the map through Root. It then plays map
 * music and destroys the stage.
 */
using System.Collections;
using UnityEngine;
using Controller.Main;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility;

namespace Controller.Game.Stage
{
	public class TimeUpButtonRetire : ZennoVik.Component.Sprite, IBase
	{
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					position = new Vector3(460f, -400f, -100f);
					alpha = 0f;
					atlasName = "GameStage";
					imageName = "btn_retire";
					
					// The BoxCollider2D is added in the fade's completion callback, so it appears
					// only once the button is fully visible.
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
			
			PumpOnce(0.25f, EaseType.easeOutBack, 0.5f, EaseType.easeOutBack, 0f);
			// The string must match the coroutine's method name below.
			StartCoroutine("Transition");
		}
		
		public IEnumerator Transition()
		{
			this.Root().containerGameCurtain.Close();
			this.Container().stage.timeUp.alpha = 0f;
			
			yield return new WaitForSeconds(1.5f);
			
			this.Root().HideStage();
			// The curtain was already closed above, so this transition only has to reopen it.
			this.Root().ToggleStageToMap(true, false);
			
			yield return new WaitForSeconds(1f);
			
			this.Root().PlayMapBGM();
			this.Root().DestroyStage();
		}
	}
}
