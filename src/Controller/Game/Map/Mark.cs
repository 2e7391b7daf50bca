/*
 * One stage mark on the map, set at its configured position. It builds a MarkStage icon, a pulsing
 * MarkCurrent for the current stage except on map 5, and a number label for stages below 44. The
 * map sets isCleared and isCurrent before preparation, and the same values are copied to the
 * MarkStage. A tap on a cleared or current mark starts that stage, and only one mark per container
 * can do so.
 */
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility.Sequence;
using Model;
using UnityEngine;

namespace Controller.Game.Map
{
	public class Mark : ZennoVik.Component.Base, IBase
	{
		public MarkSetting setting;
		public MapSetting mapSetting;
		public MarkStage markStage;
		public MarkCurrent markCurrent;
		public MarkLabel markLabel;
		public bool isCleared = false;
		public bool isCurrent = false;
		
		#region Perform
		
		public override void Prepare()
		{
			prepareDelegate +=	() =>
			{
				this.name = string.Format("mark_{0:D2}", this.setting.number);
				this.position = new Vector3(this.setting.position.x, this.setting.position.y, -60);
				
				// MarkStage is created first because MarkCurrent and MarkLabel look it up by the
				// name "mark_stage_NN" while they prepare.
				this.markStage = this.Instantiate<MarkStage>();
				this.markStage.setting = this.setting;
				this.markStage.mapSetting = this.mapSetting;
				this.markStage.isCurrent = this.isCurrent;
				this.markStage.isCleared = this.isCleared;
				
				if(this.isCurrent)
				{
                    if (this.mapSetting.number != 5) {
                        this.markCurrent = this.Instantiate<MarkCurrent>();
						this.markCurrent.setting = this.setting;
						this.markCurrent.mapSetting = this.mapSetting;
                    }
				}
				
				// Stage numbers 44 and above get no number label.
				if (this.setting.number < 44)
				{
					this.markLabel = this.Instantiate<MarkLabel>();
					this.markLabel.setting = this.setting;
					this.markLabel.mapSetting = this.mapSetting;
				}
				
				return true;
			};
			
			base.Prepare();
		}
		#endregion

		#region Event
		
		public void DidSingleTap(TapGesture gesture)
        {
			if (this.Container().state == Container.State.Effecting)
	        {
	            return;
	        }
	       
	        if (!this.isCleared && !this.isCurrent)
	        {
	        	return;
	        }
	        
	        // isStageSelected sits on the shared container, so once any mark is chosen, later taps
	        // on all marks are ignored.
	        if (this.Container().isStageSelected)
	        {
	            return;
	        }
	        
	        this.Container().isStageSelected = true;
	       	// Removing the collider stops this mark from getting further taps.
	       	this.gameObject.RemoveComponent<BoxCollider2D>();	
			this.PumpOnce();
			
			// The sequence plays the confirm sound, waits one second, then stores this stage
			// number on the root and switches from the map to the stage.
			this.sequence.InitOrLoad("StageSelect").
			Add(delegate() {
				ResourceLoader.instance.PlaySE("menu_select_ok");
            }).
            Wait(1.0f).
			Add(delegate () {
				this.Root().currentStageNumber = this.setting.number;
				this.Root().ToggleMapToStage();
			}).
			Run();
		}
		#endregion
	}
}
