/*
 * Plays a run of story pictures. Prepare builds the frame and outer holder and starts the
 * prologue, intermission or epilogue coroutine that matches the container's type. Each coroutine
 * loads a PictureImage per setting through Load, waits the setting's seconds and then for its
 * voice to finish, and moves on. The last page toggles to the stage or ends the game's story.
 * waitForUserAction is shared with ButtonHelp, which Load creates for one page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Tween;
using ZennoVik.Utility.Sequence;

using UnityEngine;
using Controller.Main;
using Controller.Game.Stage;
using Model;


namespace Controller.Game.Picture
{
    // 1. ゲーム用のContainerクラス
    public class Picture : ZennoVik.Component.Base, IBase
	{
		public PictureFrame pictureFrame;
        public PictureOuter pictureOuter;
		public PictureImage pictureImage;
		/// <summary>
		/// Only the prologue uses this, so the next image is ready before the one before it is
		/// removed.
		/// </summary>
		public PictureImage pictureImagePrevious;
		public Result result;
		public Thanks thanks;
	
		[HideInInspector]
		public bool waitForUserAction;
		
		/// <summary>
		/// pictureIndex is declared but never read or written in this class.
		/// </summary>
		private int pictureIndex;
		
		private PictureSetting pictureSetting;
        
	    #region Perform
	    
	    public override void Prepare()
		{
	        prepareDelegate += 	() =>
			{
				// Returning false for Invalid builds nothing and starts no coroutine.
				if(this.Container().type == Container.Type.Invalid)
				{
					return false;
				}
				
				this.pictureFrame = this.Instantiate<PictureFrame>();
				this.pictureOuter = this.Instantiate<PictureOuter>();
	
				switch (this.Container().type) {
					case Container.Type.Prologue:
						StartCoroutine("LoadPrologue");
						break;
					
					case Container.Type.Intermission:
						// Intermissions are chosen by the last cleared stage number.
						StartCoroutine("LoadIntermission", this.Root().clearedStageNumber);
						break;

					case Container.Type.Epilogue:
						StartCoroutine("LoadEpilogue");
						break;

				}
				
				return true;
			};
			
			base.Prepare();
		}
		
		public IEnumerator LoadPrologue()
		{
            FlurryManager.logEvent("View:Picture:Prologue:{0}:Begin".Sprintf(this.Root().currentMapNumber));

			yield return new WaitForSeconds(1.0F);

			// The title picture comes first, and a missing map key throws KeyNotFoundException.
			this.pictureSetting = this.Root().gamePictureSetting.titlePictureSettingDictionary[this.Root().currentMapNumber];
			pictureImage = Load(this.pictureSetting);
			
			// Waits one second more than the picture's own time, then polls each frame until the
			// voice ends.
			yield return new WaitForSeconds(this.pictureSetting.second + 1.0F);

			while (!pictureImage.isVoiceComplete)
			{
				yield return 0;
			}

			this.Root().containerGameCurtain.Close();
			yield return new WaitForSeconds(1);
			pictureImage.Remove();

			// ステージ５の場合はプロローグからゲーム本編へ
			if (this.Root().currentMapNumber == 5)
			{
				this.Root().alreadySeenPrologue = true;
				this.Root().ToggleCurtainToStage(true, false);
				yield break;
			}
			
			
			yield return new WaitForSeconds(1.0F);
			this.Root().containerGameCurtain.Open();

			var pictureSettingList = this.Root().gamePictureSetting.prologuePictureSettingListDictionary[this.Root().currentMapNumber];
			int index = 0;
			foreach (var pictureSetting in pictureSettingList)
			{
				pictureImage = Load(pictureSetting);
				
				// The new texture is polled every 0.05 seconds, and the previous image is removed
				// only once the new one is ready.
				while (!ResourceLoader.instance.IsReadyTexture(pictureSetting.CreateFileName()))
				{
					yield return new WaitForSeconds(0.05F);
				}
				
				if (null != this.pictureImagePrevious) {
					this.pictureImagePrevious.Remove();
				}
				
				
				yield return new WaitForSeconds(pictureSetting.second);
				
				while (!pictureImage.isVoiceComplete)
				{
					yield return 0;
				}
				
				// Holds on this page in half-second steps while ButtonHelp still has not been
				// tapped.
				if (this.waitForUserAction) {
					do
					{
						yield return new WaitForSeconds(0.5F);
					}
					while (this.waitForUserAction);
				}
				
				// Example with 3 pages: index becomes 1 and 2 and the loop goes on; at 3 it
				// reaches the count and toggles to the stage.
				if (++index >= pictureSettingList.Count)
				{
					this.Root().alreadySeenPrologue = true;
		
			        this.Root().ToggleCurtainToStage(true, true);
			        
			        // yield break ends the coroutine here, so the End event below is skipped on
			        // this path.
			        yield break;
				}
				this.pictureImagePrevious = pictureImage;
			}
			
            FlurryManager.logEvent("View:Picture:Prologue:{0}:End".Sprintf(this.Root().currentMapNumber));
		}
		
		
		public IEnumerator LoadEpilogue()
		{
            FlurryManager.logEvent("View:Picture:Epilogue:{0}:Begin".Sprintf(this.Root().currentMapNumber));
            
			// Each page but the last is removed; how the last one ends depends on the map number.
			var pictureSettingList = this.Root().gamePictureSetting.epiloguePictureSettingListDictionary[this.Root().currentMapNumber];
			int index = 0;
			foreach (var pictureSetting in pictureSettingList)
			{
				pictureImage = Load(pictureSetting);
				
				yield return new WaitForSeconds(pictureSetting.second);
				
				while (!pictureImage.isVoiceComplete)
				{
					yield return 0;
				}

				if (++index >= pictureSettingList.Count)
				{
					// Map 5 closes the curtain and returns to the main menu; map 4 closes it and
					// runs the Thanks screen; on every other map a Result is added under
					// pictureOuter and the last image is removed.
					if (this.Root().currentMapNumber == 5) {
						this.Root().containerGameCurtain.Close();
						yield return new WaitForSeconds(1.5F);
						this.Root().ToggleContainer<Controller.Menu.Main.Container, Controller.Game.Picture.Container>(true, false);	
					}
                    else if (this.Root().currentMapNumber == 4) {
                        this.Root().containerGameCurtain.Close();
						yield return new WaitForSeconds(1.5F);
                        thanks = this.Container().Instantiate<Thanks>(Anchor.Side.MiddleCenter);
						yield return new WaitForSeconds(0.5F);
                        StartCoroutine(thanks.Run());
                    }
                    else {
                        result = pictureOuter.Instantiate<Result>();
						yield return new WaitForSeconds(0.5F);
						pictureImage.Remove();
                    }
				}
				else
				{
					pictureImage.Remove();
				}
			}
			
            FlurryManager.logEvent("View:Picture:Epilogue:{0}:End".Sprintf(this.Root().currentMapNumber));
            
		}
		
		
		public IEnumerator LoadIntermission(int stageNumber)
		{
            FlurryManager.logEvent("View:Picture:Intermission:{0}:{1}:Begin".Sprintf(this.Root().currentMapNumber, stageNumber));
		
			// The lookup is keyed by map number and then stage number, and a missing key at either
			// level throws KeyNotFoundException.
			var pictureSettingList = this.Root().gamePictureSetting.intermissionPictureSettingListDictionaryDictionary[this.Root().currentMapNumber][stageNumber];
			int index = 0;
			foreach (var pictureSetting in pictureSettingList)
			{
				pictureImage = Load(pictureSetting);
				yield return new WaitForSeconds(pictureSetting.second);
				
				while (!pictureImage.isVoiceComplete)
				{
					yield return 0;
				}
				
				// The last page leaves its image in place while the stage toggles in, so only the
				// earlier pages are removed; the loop then ends and the End event is logged.
				if (++index >= pictureSettingList.Count)
				{
					this.Root().ToggleCurtainToStage(true, true);
					
					break;
				}
				pictureImage.Remove();
			}
			
			FlurryManager.logEvent("View:Picture:Intermission:{0}:{1}:End".Sprintf(this.Root().currentMapNumber, stageNumber));
		}
		#endregion
		/// <summary>
		/// Creates each page under pictureOuter. The page with map number 1 and index 4 also sets
		/// waitForUserAction and adds a ButtonHelp linked to this Picture, before the caller's wait
		/// loop checks the flag.
		/// </summary>
		public PictureImage Load(PictureSetting pictureSetting)
		{
			PictureImage pictureImage = this.pictureOuter.Instantiate<PictureImage>();
			pictureImage.currentMapNumber = this.Root().currentMapNumber;
			pictureImage.pictureSetting = pictureSetting;
			if (pictureSetting.mapNumber == 1 && pictureSetting.index == 4)
			{
				this.waitForUserAction = true;
				ButtonHelp buttonHelp = this.pictureOuter.Instantiate<ButtonHelp>();
				buttonHelp.picture = this;
			}
			return pictureImage;
		}
	}
}
