/*
 * Central controller for the app. Awake turns on touch detectors, writes app identifiers and loads
 * the setting models for the persisted current map, and Perform shows the top screen after the
 * splash. The Show, Hide and Toggle methods swap containers, each first assigning a one-shot
 * callback that stores the new container's reference. The private coroutines run the game
 * transitions behind the curtain: close, wait, free memory, build or reload the next container,
 * poll until it has performed, then open. Progress and per-map flags live in
 * PreviewLabs.PlayerPrefs, which is flushed on pause and quit, and background music is chosen by
 * map number.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZennoVik;
using ZennoVik.Component;
using ZennoVik.Utility;

namespace Controller.Main
{
	public class Root : ZennoVik.Component.Root
	{
		//コンテナ
		public Controller.Top.Main.Container containerTopMain = null;
		public Controller.Top.ForParent.Container containerTopForParent = null;
		public Controller.Common.Help.Container containerHelp = null;
		public Controller.Top.Download.Container containerTopDownload = null;
		/// <summary>
		/// These references are filled by the show and toggle callbacks below and stay null until
		/// the container exists, which is what the may-be-called-twice checks test.
		/// </summary>
		public Controller.Game.Map.Container containerGameMap = null;
		public Controller.Game.Stage.Container containerGameStage = null;
		public Controller.Game.Picture.Container containerGamePicture = null;
		/// <summary>
		/// This is set only by OnStartContainerGameCurtain, and the transition coroutines call
		/// Close and Open on it, so none of them may run before the curtain container has started.
		/// </summary>
		public Controller.Game.Curtain.Container containerGameCurtain = null;
		
		//モデル
		public Model.GameSetting gameSetting = null;
		public Model.MapSetting mapSetting = null;
		/// <summary>
		/// Current stage's settings. They are replaced on retry, and when a stage is cleared and a
		/// next stage exists.
		/// </summary>
		public Model.StageSetting stageSetting = null;
		public Model.MapStageRelationSetting mapStageRelationSetting = null;
		public Model.GamePictureSetting gamePictureSetting = null;
		public Model.GameKingSetting gameKingSetting = null;
		
		/// <summary>
		/// These empty dictionaries are replaced by LoadData during Awake.
		/// </summary>
		public Dictionary <int, Model.MapSetting> mapSettingDictionary = new Dictionary <int, Model.MapSetting> ();
		public Dictionary <int, Model.StageSetting> stageSettingDictionary = new Dictionary <int, Model.StageSetting> ();
		public Dictionary <int, Model.MarkSetting> markSettingDictionary = new Dictionary <int, Model.MarkSetting> ();
		public Dictionary <int, Model.MonumentSetting> monumentSettingDictionary = new Dictionary <int, Model.MonumentSetting> ();
		
		//コントローラー
		Controller.Top.Download.King waitKing = null;
		
		public override void Awake()
		{
			base.Awake();
			
			hasTapRecognizer = true;
			hasFingerDownDetector = true;
			hasFingerUpDetector = true;
			hasFingerHoverDetector = true;
			hasDragRecognizer = true;
			hasFingerMotionDetector = true;
			isPenetrableFingerUp = true;
			
			// These values go to UnityEngine.PlayerPrefs and are saved at once, unlike the
			// progress values below, which use the PreviewLabs store.
			PlayerPrefs.SetInt("applicationId", 15);
			PlayerPrefs.SetString("applicationHash", string.Empty);
			
			PlayerPrefs.Save();
			
			//データロード
			LoadData();
		}
		
		/// <summary>
		/// Builds the setting models and picks the per-map tables by currentMapNumber. Each
		/// dictionary lookup throws KeyNotFoundException if the stored map number has no entry.
		/// Example: with map 2 stored, mapSetting, stageSettingDictionary and the mark and monument
		/// tables all come from entry 2.
		/// </summary>
		public void LoadData()
		{
			gameSetting = new Model.GameSetting();
			mapSettingDictionary = gameSetting.mapSettingDictionary;
			mapSetting = mapSettingDictionary[currentMapNumber];
			stageSettingDictionary = mapSetting.stageSettingDictionary;
			mapStageRelationSetting = new Model.MapStageRelationSetting();
			gamePictureSetting = new Model.GamePictureSetting();
			gameKingSetting = new Model.GameKingSetting();
			markSettingDictionary = gameSetting.markSettingDictionaryDictionary[currentMapNumber];
			monumentSettingDictionary = gameSetting.monumentSettingDictionaryDictionary[currentMapNumber];
		}
		
		public override void Prepare()
		{
			prepareDelegate
				+= ()=>
				{
					return (true);
				}
			;
			
			base.Prepare();
		}
		
		public override IEnumerator Perform()
		{
			// Base Perform finishes first, and the top screen is shown only from the splash
			// callback.
			yield return StartCoroutine(base.Perform());
			
			ZennoVik.Utility.UI.Splash(()=>
			{
				// Here the reference is read directly after ShowContainer rather than through a
				// callback.
				ShowContainer<Controller.Top.Main.Container>();
				containerTopMain = GetContainer<Controller.Top.Main.Container>();
				
				AlvitroSDK.AlvitroGlobal.ShowSDKUI(true);
				
				AlvitroSDK.AlvitroHelper.Login();
			});
		}
		
		public void ShowMainFromMenu()
		{
			// The wait image stays up until the after-toggle callback hides it.
			ShowWaitTexture();
			
			// The callback is assigned before the toggle so it can fetch the new top container. It
			// returns 0, as every such callback in this class does.
			onAfterToggleContainerVolatileDelegate
				= ()=>
				{
					containerTopMain = GetContainer<Controller.Top.Main.Container>();
					
					HideWaitTexture();
					
					AlvitroSDK.AlvitroGlobal.ShowSDKUI(true);
					
					return (0f);
				}
			;
			ToggleContainer<Controller.Top.Main.Container, Controller.Menu.Main.Container>(true, false);
		}
		
		public void ShowWaitTexture()
		{
			// Any earlier wait image is destroyed first, so repeated calls leave a single
			// instance.
			if (waitKing != null)
			{
				UnityEngine.Object.Destroy(waitKing.gameObject);
			}
			
			waitKing = Instantiate<Controller.Top.Download.King>();
			waitKing.position = UnityEngine.Vector3.zero;
		}
		
		public void HideWaitTexture()
		{
			if (waitKing != null)
			{
				UnityEngine.Object.Destroy(waitKing.gameObject);
			}
		}
		
		/// <summary>
		/// Shows the wait image, deactivates the top container before hiding it and hides the SDK
		/// UI. ShowMainFromMenu later removes the wait image and shows the SDK UI again.
		/// </summary>
		public void HideMain()
		{
			ShowWaitTexture();
			
			containerTopMain.gameObject.SetActive(false);
			
			HideContainer<Controller.Top.Main.Container>();
			
			AlvitroSDK.AlvitroGlobal.ShowSDKUI(false);
		}
		
		public void ShowForParent()
		{
			onAfterShowContainerVolatileDelegate
				= ()=>
				{
					containerTopForParent = GetContainer<Controller.Top.ForParent.Container>();
					
					return (0f);
				}
			;
			ShowContainer<Controller.Top.ForParent.Container>();
		}
		
		public void HideForParent()
		{
			sequence.InitOrLoad("HideForParent")
				.AddWithWait(()=>
			{
				// The step returns 0.5, the slide duration, so HideContainer runs only after the
				// container has slid to y -1536.
				containerTopForParent.MoveToY(-1536f, 0.5f, ZennoVik.Tween.EaseType.easeOutQuad);
				
				return (0.5f);
			})
				.Add(()=>
			{
				HideContainer<Controller.Top.ForParent.Container>();
			})
				.Run();
		}
		
		public void ShowHelp()
		{
			onAfterShowContainerVolatileDelegate
				= ()=>
				{
					containerHelp = GetContainer<Controller.Common.Help.Container>();
					
					return (0f);
				}
			;
			ShowContainer<Controller.Common.Help.Container>();
		}
		
		/// <summary>
		/// The container is deactivated before HideContainer, as HideMain also does.
		/// </summary>
		public void HideHelp()
		{
			containerHelp.gameObject.SetActive(false);
			
			HideContainer<Controller.Common.Help.Container>();
		}
		
		public void ShowDownload()
		{
			// The main container keeps x and y at 0 but moves to z 100 before the download
			// container is shown.
			containerTopMain.gameObject.transform.localPosition = new Vector3(0f, 0f, 100f);
			
			onAfterShowContainerVolatileDelegate
				= ()=>
				{
					containerTopDownload = GetContainer<Controller.Top.Download.Container>();
					
					return (0f);
				}
			;
			ShowContainer<Controller.Top.Download.Container>();
		}
		
		public void OnApplicationPause(bool pauseStatus)
		{
			// Flushes only when pausing. Resume calls arrive with false and write nothing.
			if (pauseStatus)
			{
				PreviewLabs.PlayerPrefs.Flush();
			}
		}
		
		public void OnApplicationQuit()
		{
			PreviewLabs.PlayerPrefs.Flush();
		}
		
		/// <summary>
		/// Stored in PreviewLabs.PlayerPrefs with default 1. LoadData, the prologue and epilogue
		/// keys and the music choice all depend on it.
		/// </summary>
		public int currentMapNumber
		{
			get
			{
				return PreviewLabs.PlayerPrefs.GetInt("currentMapNumber", 1);
			}
			set
			{
				PreviewLabs.PlayerPrefs.SetInt("currentMapNumber", value);
			}
		}
		
		public int currentStageNumber
		{
			get
			{
				return PreviewLabs.PlayerPrefs.GetInt("currentStageNumber", 1);
			}
			set
			{
				PreviewLabs.PlayerPrefs.SetInt("currentStageNumber", value);
			}
		}
		
		/// <summary>
		/// Highest cleared stage, default 0. Only _ToggleStageToMapForEffectLong raises it.
		/// </summary>
		public int clearedStageNumber
		{
			get
			{
				return PreviewLabs.PlayerPrefs.GetInt("clearedStageNumber", 0);
			}
			set
			{
				PreviewLabs.PlayerPrefs.SetInt("clearedStageNumber", value);
			}
		}
		
		/// <summary>
		/// The key is per map with two digits, so map 3 uses alreadySeenEpilogue_03.
		/// </summary>
		public bool alreadySeenEpilogue
		{
			get
			{
				return PreviewLabs.PlayerPrefs.GetBool(string.Format("alreadySeenEpilogue_{0:D2}", currentMapNumber), false);
			}
			set
			{
				PreviewLabs.PlayerPrefs.SetBool(string.Format("alreadySeenEpilogue_{0:D2}", currentMapNumber), value);
			}
		}
		
		public bool alreadySeenPrologue
		{
			get
			{
				return PreviewLabs.PlayerPrefs.GetBool(string.Format("alreadySeenPrologue_{0:D2}", currentMapNumber), false);
			}
			set
			{
				PreviewLabs.PlayerPrefs.SetBool(string.Format("alreadySeenPrologue_{0:D2}", currentMapNumber), value);
			}
		}
		
		/// <summary>
		/// Registers the curtain, starts map music and shows a fresh map container in Normal state,
		/// hiding any existing map container first.
		/// </summary>
		public void OnStartContainerGameCurtain(Controller.Game.Curtain.Container container)
		{
			containerGameCurtain = container;
			
			PlayMapBGM();
			
			//2回呼ばれる可能性あり
			if (null != containerGameMap)
			{
				HideContainer<Controller.Game.Map.Container>();
			}
			onAfterShowContainerVolatileDelegate
				= ()=>
				{
					containerGameMap = GetContainer<Controller.Game.Map.Container>();
					containerGameMap.state = Controller.Game.Map.Container.State.Normal;
					
					return (0f);
				}
			;
			ShowContainer<Controller.Game.Map.Container>();
		}
		
		/// <summary>
		/// Toggles from map to picture and hands the picture type to the new container through the
		/// after-toggle callback.
		/// </summary>
		public void ShowPicture(Controller.Game.Picture.Container.Type type)
		{
			//2回呼ばれる可能性あり
			if (null != containerGamePicture)
			{
				HideContainer<Controller.Game.Picture.Container>();
			}
			onAfterToggleContainerVolatileDelegate
				= ()=>
				{
					containerGamePicture = GetContainer<Controller.Game.Picture.Container>();
					containerGamePicture.type = type;
					
					return (0f);
				}
			;
			ToggleContainer<Controller.Game.Picture.Container, Controller.Game.Map.Container>(true, false);
		}
		
		/// <summary>
		/// Reloads inside the existing stage container, so containerGameStage must already be set.
		/// </summary>
		public void ShowStageFromStage()
		{
			containerGameStage.LoadStage();
		}
		
		/// <summary>
		/// On first use this creates the stage container from the picture screen. Otherwise it
		/// hides the stage container if it holds a stage and reloads in it.
		/// </summary>
		public void ShowStageFromPicture()
		{
			//2回呼ばれる可能性あり
			if (null == containerGameStage)
			{
				onAfterToggleContainerVolatileDelegate
					= ()=>
					{
						containerGameStage = GetContainer<Controller.Game.Stage.Container>();
						
						return (0f);
					};
				ToggleContainer<Controller.Game.Stage.Container, Controller.Game.Picture.Container>(true, false);
			}
			else
			{
				if (null != containerGameStage.stage)
				{
					HideContainer<Controller.Game.Stage.Container>();
				}
				containerGameStage.LoadStage();
			}
		}
		
		public void HideCurtain()
		{
			HideContainer<Controller.Game.Curtain.Container>();
		}
		
		/// <summary>
		/// The Hide methods only move a container to y -2000, z 200 and keep it alive. The Destroy
		/// methods below call HideContainer.
		/// </summary>
		public void HideMap()
		{
			containerGameMap.gameObject.transform.localPosition = new Vector3(0f, -2000f, 200f);
		}
		
		public void HidePicture()
		{
			containerGamePicture.gameObject.transform.localPosition = new Vector3(0f, -2000f, 200f);
		}
		
		public void HideStage()
		{
			containerGameStage.gameObject.transform.localPosition = new Vector3(0f, -2000f, 200f);
		}
		
		public void DestroyMap()
		{
			HideContainer<Controller.Game.Map.Container>();
		}
		
		public void DestroyPicture()
		{
			HideContainer<Controller.Game.Picture.Container>();
		}
		
		public void DestroyStage()
		{
			HideContainer<Controller.Game.Stage.Container>();
		}
		
		public void DestroyHelp()
		{
			HideContainer<Controller.Common.Help.Container>();
		}
		
		/// <summary>
		/// These wrappers start the coroutines and return at once, so callers do not wait for the
		/// transition.
		/// </summary>
		public void ToggleCurtainToStage(bool curtainOpen, bool curtainClose)
		{
			StartCoroutine(_ToggleCurtainToStage(curtainOpen, curtainClose));
		}
		
		public void ToggleStageToMap(bool curtainOpen, bool curtainClose)
		{
			StartCoroutine(_ToggleStageToMap(curtainOpen, curtainClose));
		}
		
		public void TogglePictureToMap(bool curtainOpen, bool curtainClose)
		{
			StartCoroutine(_TogglePictureToMap(curtainOpen, curtainClose));
		}
		
		public void ToggleStageToMapForEffectLong(Controller.Game.Stage.StampSeal stampSeal)
		{
			StartCoroutine(_ToggleStageToMapForEffectLong(stampSeal));
		}
		
		public void ToggleMapToStage()
		{
			StartCoroutine(_ToggleMapToStage());
		}
		
		public void ToggleMapToPicture(Controller.Game.Picture.Container.Type type)
		{
			StartCoroutine(_ToggleMapToPicture(type));
		}
		
		/// <summary>
		/// Curtain to stage: optional close, 1 s wait, drop the picture and all atlases, collect
		/// garbage, build or reload the stage, wait 1.5 s, start stage music, poll until the stage
		/// has performed, then optional open.
		/// </summary>
		private IEnumerator _ToggleCurtainToStage(bool curtainOpen, bool curtainClose)
		{
			if (curtainClose)
			{
				containerGameCurtain.Close();
			}
			
			yield return new WaitForSeconds(1f);
			
			DestroyPicture();
			
			ResourceLoader.instance.UnloadAtlasAll();
			
			// Collect, let finalizers run, then collect again so objects released by finalizers
			// are also reclaimed.
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			if (null == containerGameStage)
			{
				onAfterShowContainerVolatileDelegate
					= ()=>
					{
						containerGameStage = GetContainer<Controller.Game.Stage.Container>();
						
						return (0f);
					};
				ShowContainer<Controller.Game.Stage.Container>();
			}
			else
			{
				if (null != containerGameStage.stage)
				{
					DestroyStage();
				}
				containerGameStage.LoadStage();
			}
			
			yield return new WaitForSeconds(1.5f);
			
			PlayStageBGM();
			
			// yield return 0 waits one frame. The curtain stays shut until the stage exists and
			// its performed flag is set.
			while (null == containerGameStage || null == containerGameStage.stage || !containerGameStage.stage.performed)
			{
				yield return 0;
			}
			
			if (curtainOpen)
			{
				containerGameCurtain.Open();
			}
		}
		
		/// <summary>
		/// Picture to map: this also destroys the stage container before building a new map in the
		/// picture's place.
		/// </summary>
		private IEnumerator _TogglePictureToMap(bool curtainOpen, bool curtainClose)
		{
			if (curtainClose)
			{
				containerGameCurtain.Close();
			}
			
			yield return new WaitForSeconds(1.5f);
			
			DestroyStage();
			
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			//2回呼ばれる可能性あり
			if (null != containerGameMap)
			{
				DestroyMap();
			}
			onAfterToggleContainerVolatileDelegate
				= ()=>
				{
					containerGameMap = GetContainer<Controller.Game.Map.Container>();
					containerGameMap.state = Controller.Game.Map.Container.State.Normal;
					
					return (0f);
				}
			;
			ToggleContainer<Controller.Game.Map.Container, Controller.Game.Picture.Container>(false, false);
			
			yield return new WaitForSeconds(1f);
			
			PlayMapBGM();
			
			while (null == containerGameMap || !containerGameMap.performed)
			{
				yield return 0;
			}
			
			if (curtainOpen)
			{
				containerGameCurtain.Open();
			}
		}
		
		/// <summary>
		/// Stage to map. Retire calls it with curtainClose false because it has already closed the
		/// curtain.
		/// </summary>
		private IEnumerator _ToggleStageToMap(bool curtainOpen, bool curtainClose)
		{
			if (curtainClose)
			{
				containerGameCurtain.Close();
			}
			
			yield return new WaitForSeconds(1.5f);
			
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			//2回呼ばれる可能性あり
			if (null != containerGameMap)
			{
				DestroyMap();
			}
			onAfterToggleContainerVolatileDelegate
				= ()=>
				{
					containerGameMap = GetContainer<Controller.Game.Map.Container>();
					containerGameMap.state = Controller.Game.Map.Container.State.Normal;
					
					return (0f);
				}
			;
			ToggleContainer<Controller.Game.Map.Container, Controller.Game.Stage.Container>(false, false);
			
			yield return new WaitForSeconds(1f);
			
			PlayMapBGM();
			
			while (null == containerGameMap || !containerGameMap.performed)
			{
				yield return 0;
			}
			
			if (curtainOpen)
			{
				containerGameCurtain.Open();
			}
		}
		
		/// <summary>
		/// Clear path. It closes and reopens the curtain and opens the map in Effecting state. 1.5
		/// s later it moves the monument and plays the stamp sound, and 1 s after that it loads the
		/// next button and records progress.
		/// </summary>
		private IEnumerator _ToggleStageToMapForEffectLong(Controller.Game.Stage.StampSeal stampSeal)
		{
			containerGameCurtain.Close();
			
			yield return new WaitForSeconds(1.5f);
			
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			//2回呼ばれる可能性あり
			if (null != containerGameMap)
			{
				DestroyMap();
			}
			onAfterToggleContainerVolatileDelegate
				= ()=>
				{
					containerGameMap = GetContainer<Controller.Game.Map.Container>();
					containerGameMap.state = Controller.Game.Map.Container.State.Effecting;
					
					return (0f);
				}
			;
			ToggleContainer<Controller.Game.Map.Container, Controller.Game.Stage.Container>(false, false);
			
			yield return new WaitForSeconds(1f);
			
			while (null == containerGameMap || !containerGameMap.performed)
			{
				yield return 0;
			}
			
			containerGameCurtain.Open();
			
			yield return new WaitForSeconds(1.5f);
			
			stampSeal.MoveMonumentPosition();
			
			ResourceLoader.instance.PlaySE("map_stamp");
			
			yield return new WaitForSeconds(1f);
			
			containerGameMap.map.LoadButtonNext();
			
			//任意でセーブ
			if (clearedStageNumber < currentStageNumber)
			{
				clearedStageNumber = currentStageNumber;
			}
			
			// Example: cleared 2, current 3 becomes cleared 3, current 4. The stage number
			// advances even if no stage 4 exists, in which case stageSetting keeps the previous
			// stage's settings.
			currentStageNumber++;
			if (stageSettingDictionary.ContainsKey(currentStageNumber))
			{
				stageSetting = stageSettingDictionary[currentStageNumber];
			}
		}
		
		/// <summary>
		/// Map to stage: unloads atlases, collects, waits another second, then builds the stage
		/// container from the map or reloads in the existing one.
		/// </summary>
		private IEnumerator _ToggleMapToStage()
		{
			containerGameCurtain.Close();
			
			yield return new WaitForSeconds(1.5f);
			
			ResourceLoader.instance.UnloadAtlasAll();
			
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			yield return new WaitForSeconds(1f);
			
			if (null == containerGameStage)
			{
				onAfterToggleContainerVolatileDelegate
					= ()=>
					{
						containerGameStage = GetContainer<Controller.Game.Stage.Container>();
						
						return (0f);
					};
				ToggleContainer<Controller.Game.Stage.Container, Controller.Game.Map.Container>(true, false);
			}
			else
			{
				containerGameStage.LoadStage();
			}
			
			yield return new WaitForSeconds(1f);
			
			PlayStageBGM();
			
			while (null == containerGameStage || null == containerGameStage.stage || !containerGameStage.stage.performed)
			{
				yield return 0;
			}
			
			containerGameCurtain.Open();
		}
		
		/// <summary>
		/// Map to picture: the curtain opens 1 s after ShowPicture, without polling for the picture
		/// to perform.
		/// </summary>
		private IEnumerator _ToggleMapToPicture(Controller.Game.Picture.Container.Type type)
		{
			containerGameCurtain.Close();
			
			yield return new WaitForSeconds(1.5f);
			
			ResourceLoader.instance.UnloadAtlasAll();
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
			
			ShowPicture(type);
			
			yield return new WaitForSeconds(1f);
			
			PlayPictureBGM();
			
			containerGameCurtain.Open();
		}
		
		public void PlayMapBGM()
		{
			ResourceLoader.instance.PlayBGM("map");
		}
		
		/// <summary>
		/// Map 5 gets no story music. Map 2 plays story_02.
		/// </summary>
		public void PlayPictureBGM()
		{
			if (currentMapNumber != 5)//タイムアタックは何もなし
			{
				ResourceLoader.instance.PlayBGM(string.Format("story_{0:D2}", currentMapNumber));
			}
		}
		
		/// <summary>
		/// Map 5 plays time_attack, and every other map plays game.
		/// </summary>
		public void PlayStageBGM()
		{
			if (currentMapNumber != 5)
			{
				ResourceLoader.instance.PlayBGM("game");
			}
			else
			{
				ResourceLoader.instance.PlayBGM("time_attack");
			}
		}
	}
}
