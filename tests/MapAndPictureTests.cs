/*
 * Each test drives the game with typed commands through Play and then reads the scene by object
 * path: sprite names, label texts, whether a BoxCollider2D makes an object tappable, and the state
 * held by the Root controller. Saved seeds the PreviewLabs prefs right after Start so that earlier
 * stages count as cleared. ToMap walks from the title or the menu to a map's book, and
 * StampAndNext clears a stage by drags and checks the map it ends on. WaitFor advances the game
 * half a second at a time until a condition holds or its limit runs out. Disposing Play resets the
 * shared engine and the premium flag between tests.
 */
using System;
using System.Linq;
using Controller.Game.Stage;
using UnityEngine;
using Xunit;
using PictureType = Controller.Game.Picture.Container.Type;

/// The map (marks, ad banner) and the story pictures (prologue, intermission, epilogue, ButtonNext).
public class MapAndPictureTests
{
	static Controller.Main.Root Root { get { return GameObject.Find("Root").GetComponent<Controller.Main.Root>(); } }

	static string Image(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }

	static bool Tappable(string path) { return Tappable(GameObject.Find(path)); }
	static bool Tappable(GameObject g) { return g != null && g.GetComponent<BoxCollider2D>() != null; }

	static string Text(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

	/// Saved progress: the map's prologue seen, the stages before this one cleared.
	static Play Saved(int map, int stage)
	{
		Play play = new Play().Start();
		// D2 pads the map number, so map 1 writes alreadySeenPrologue_01; with stage 3, the
		// cleared number becomes 2 and the current one becomes 3.
		PreviewLabs.PlayerPrefs.SetBool(string.Format("alreadySeenPrologue_{0:D2}", map), true);
		PreviewLabs.PlayerPrefs.SetInt("clearedStageNumber", stage - 1);
		PreviewLabs.PlayerPrefs.SetInt("currentStageNumber", stage);
		return play;
	}

	/// Title -> menu -> the book of that map (closing a review prompt if one is up).
	static void ToMap(Play play, int map, bool fromTitle = true)
	{
		// With fromTitle false the game is already on the menu, after Escape from a map, so only a
		// review prompt may need closing; "book_0" plus the map gives book_01 for map 1.
		if (fromTitle) { play.ToMenu(); }
		else if (Play.Up("ReviewButtonLater")) { play.Run("tap ReviewButtonLater"); }
		play.Run("tap book_0" + map, "wait 5");
	}

	static void WaitFor(Play play, Func<bool> done, float seconds = 60)
	{
		// Each round waits 0.5 s of game time, so the default 60 s allows up to 120 rounds; the
		// final assert fails the test if the condition never held.
		for (float t = 0; t < seconds && !done(); t += 0.5f) { play.Run("wait 0.5"); }
		Assert.True(done());
	}

	/// <summary>
	/// host.Drag takes screen points, so world positions go through the Root/Camera camera.
	/// </summary>
	static Vector2 Screen(Vector3 world) { return GameObject.Find("Root/Camera").GetComponent<Camera>().WorldToScreenPoint(world); }

	/// Drags conveyor pieces onto the empty slots they fit until all are filled.
	static void ClearStage(Play play)
	{
		WaitFor(play, () => Play.Up("StageTitleLabel"));
		// At most 200 rounds run; each lists the receivers whose Mino is not yet correct, then
		// takes the first tappable conveyor piece within 700 of zero on x that has a matching
		// slot.
		for (int i = 0; i < 200 && Root.containerGameStage.stage.stageMinoLines.HasEmptyMino(); i++)
		{
			var slots = EngineHost.AllGameObjects().Select(g => g.GetComponent<MinoReceiver>())
				.Where(r => r != null && !r.GetComponentInParent<Mino>().correct).ToList();
			var move = EngineHost.AllGameObjects().Select(g => g.GetComponent<StageMinoConveyorItemMino>())
				.Where(p => p != null && p.mino != null && Tappable(p.gameObject) && Mathf.Abs(p.transform.position.x) < 700)
				.Select(p => new { p, slot = slots.FirstOrDefault(s => s.GetComponentInParent<Mino>().IsSameMino(p.mino.setting)) })
				.FirstOrDefault(x => x.slot != null);
			// When no piece matches a slot, the round only waits half a second and looks again.
			if (move != null) { play.host.Drag(Screen(move.p.transform.position), Screen(move.slot.transform.position)); }
			play.Run("wait 0.5");
		}
		Assert.False(Root.containerGameStage.stage.stageMinoLines.HasEmptyMino());
	}

	/// A first clear of a monument stage ends on the effecting map with ButtonNext.
	static void StampAndNext(Play play, int stage)
	{
		// D2 gives mark_03 for stage 3 and mark_43 for stage 43.
		play.Run("tap mark_" + stage.ToString("D2"));
		ClearStage(play);
		WaitFor(play, () => Tappable("Root/Camera/ContainerMap/AnchorBottomRight/ButtonNext"));
		Assert.Equal(Controller.Game.Map.Container.State.Effecting, Root.containerGameMap.state);
		Assert.Equal(stage, Root.clearedStageNumber);
	}

	[Fact]
	public void MarksShowProgressAndOnlyAClearedOrCurrentMarkOpensItsStage()
	{
		using (Play play = Saved(1, 3))
		{
			ToMap(play, 1);
			Assert.Equal("img_map_mark_normal_cleared", Image("mark_stage_02"));
			Assert.Equal("img_map_mark_star_current", Image("mark_stage_03"));
			Assert.Equal("img_map_mark_normal_locked", Image("mark_stage_05"));
			Assert.False(Play.Up("MapKing"));
			Assert.False(Play.Up("AdBanner"));	// offline

			// Mark 5 is locked while stage 3 is current, so the tap leaves the map up and the
			// current stage at 3.
			play.Run("tap mark_05", "wait 4");
			Assert.True(Play.Up("Root/Camera/ContainerMap"));
			Assert.Equal(3, Root.currentStageNumber);

			play.Run("tap mark_02", "tap mark_01");	// one stage per visit
			WaitFor(play, () => Play.Up("StageTitleLabel"));
			Assert.False(Play.Up("Root/Camera/ContainerMap"));
			// The result 2 shows that the second tap, on mark 1, was ignored once mark 2 had
			// opened a stage.
			Assert.Equal(2, Root.currentStageNumber);
			Assert.Equal("关卡2", Text("StageTitleLabel"));
		}
	}

	[Fact]
	public void PrologueLocksTheMarksThenPlaysItsPicturesAndEndsInTheFirstStage()
	{
		using (Play play = new Play().Start())
		{
			ToMap(play, 1);
			Assert.Equal("img_map_mark_normal_locked", Image("mark_stage_01"));
			play.Run("tap mark_01", "wait 3");
			Assert.True(Play.Up("Root/Camera/ContainerMap"));

			play.Run("tap MapKing", "wait 3");
			Assert.Equal(PictureType.Prologue, Root.containerGamePicture.type);
			Assert.Equal("story_01", ZennoVik.ResourceLoader.instance.currentBGM);
			WaitFor(play, () => Tappable("ButtonHelp"));
			play.Run("wait 5");	// the fourth picture waits for its help button
			Assert.Equal("Picture/01_04", ZennoVik.ResourceLoader.instance.lastVoice);
			Assert.True(Play.Up("Root/Camera/ContainerPicture/AnchorMiddleCenter/Picture/PictureOuter/PictureImage"));
			// The flag is still false while the pictures play; it is set only after ButtonHelp
			// leads on to stage 1.
			Assert.False(Root.alreadySeenPrologue);

			play.Run("tap ButtonHelp", "wait 8");
			Assert.True(Root.alreadySeenPrologue);
			Assert.False(Play.Up("Root/Camera/ContainerPicture"));
			Assert.Equal("关卡1", Text("StageTitleLabel"));
		}
	}

	[Fact]
	public void EscapeDuringThePrologueReturnsToTheMapWithTheStoryUnseen()
	{
		using (Play play = new Play().Start())
		{
			ToMap(play, 1);
			play.Run("tap MapKing", "wait 12", "key escape", "wait 6");
			Assert.False(Play.Up("Root/Camera/ContainerPicture"));
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/MapKing"));
			Assert.False(Root.alreadySeenPrologue);
		}
	}

	[Fact]
	public void AfterAStampMarksWaitAndNextPlaysTheIntermissionThenTheNextStage()
	{
		using (Play play = Saved(1, 3))
		{
			ToMap(play, 1);
			StampAndNext(play, 3);
			play.Run("tap mark_01", "wait 3");	// marks are still while the map is effecting
			Assert.True(Play.Up("Root/Camera/ContainerMap"));

			play.Run("tap ButtonNext", "wait 3.7");
			Assert.Equal(PictureType.Intermission, Root.containerGamePicture.type);
			Assert.True(Root.containerGameCurtain.isOpend);
			Assert.Equal("Game/Picture/01_05", GameObject.Find("PictureImage").GetComponent<ZennoVik.Component.Texture>().imageName);
			play.Run("key escape");	// Escape leaves only a prologue
			WaitFor(play, () => Play.Up("StageTitleLabel"));
			Assert.False(Play.Up("Root/Camera/ContainerMap"));
			Assert.Equal("关卡4", Text("StageTitleLabel"));
		}
	}

	[Fact]
	public void NextAfterTheLastStageOfMap1PlaysTheEpilogueAndTheResultCardThenTheMenu()
	{
		using (Play play = Saved(1, 9))
		{
			ToMap(play, 1);
			StampAndNext(play, 9);
			play.Run("tap ButtonNext", "wait 5");
			Assert.Equal(PictureType.Epilogue, Root.containerGamePicture.type);
			WaitFor(play, () => Tappable("Root/Camera/ContainerPicture/AnchorBottomRight/ButtonNext"));
			Assert.Equal("9", Text("ResultLabel02"));	// stages of map 1
			Assert.Equal("50", Text("ResultLabel04"));	// (8 stages of 1 line + 1 of 2) x 5 blocks
			play.Run("tap ButtonNext", "wait 4");
			Assert.True(Play.Up("book_01"));
			Assert.False(Play.Up("Root/Camera/ContainerPicture"));
		}
	}

	[Fact]
	public void TheEpilogueOfMap4EndsOnThanksWithTheCountThenTheMenu()
	{
		using (Play play = Saved(4, 43))
		{
			// Play.Dispose sets the premium flag back to false, so later tests start without it.
			BugoSDK.BugoHelper.SetPremiumAccount(true);
			PreviewLabs.PlayerPrefs.SetInt("countMaster", 43210);
			ToMap(play, 4);
			StampAndNext(play, 43);
			play.Run("tap ButtonNext");
			WaitFor(play, () => Play.Up("ThanksCountLabel"));
			// The count 43210 from countMaster is shown with a thousands separator.
			Assert.Equal("43,210", Text("ThanksCountLabel"));
			Assert.False(Play.Up("ResultLabel02"));
			WaitFor(play, () => Play.Up("book_04"));
		}
	}

	[Theory]
	[InlineData(47)]	// no intermission: the next stage
	[InlineData(51)]	// the last stage: the menu
	public void OnMap5NextLeadsToTheNextStageOrAfterStage51ToTheMenu(int stage)
	{
		using (Play play = Saved(5, stage))
		{
			BugoSDK.BugoHelper.SetPremiumAccount(true);
			ToMap(play, 5);
			StampAndNext(play, stage);
			play.Run("tap ButtonNext", "wait 8");
			// No picture container exists after Next on these stages, so neither an intermission
			// nor an epilogue played.
			Assert.Null(Root.GetContainer<Controller.Game.Picture.Container>());
			if (stage == 51) { Assert.True(Play.Up("book_05")); }
			else { Assert.Equal("进阶关卡5", Text("StageTitleLabel")); }
		}
	}

	[Fact]
	public void TheAdBannerComesEveryThirdVisitAndOpensItsLinkOnlyPastTheParentalGate()
	{
		using (Play play = new Play())
		{
			play.Start(play.StartServer());
			ToMap(play, 1);
			Assert.EndsWith("/images/ad_10002.png", GameObject.Find("AdBanner").GetComponent<UITexture>().mainTexture.name);

			play.Run("tap AdBanner");
			ZennoVik.UI.ChildLock.Container gate = Root.GetContainer<ZennoVik.UI.ChildLock.Container>();
			// answer(true) picks the first of ChildLockAnswer1 to 3 whose label equals
			// gate.answer, and answer(false) picks the first that differs; with labels 3, 7, 9 and
			// answer 7, they give ChildLockAnswer2 and ChildLockAnswer1.
			Func<bool, string> answer = right => Enumerable.Range(1, 3).Select(i => "ChildLockAnswer" + i)
				.First(n => (Text(n + "Label") == gate.answer.ToString()) == right);
			play.Run("tap " + answer(false));
			// A wrong answer opens no URL and keeps the gate's question up.
			Assert.Null(Application.lastOpenedURL);
			Assert.True(Play.Up("ChildLockQuestion"));
			play.Run("tap " + answer(true));
			Assert.Equal("example-app-10002://open", Application.lastOpenedURL);
			Assert.False(Play.Up("Root/Camera/ContainerChildLock"));

			play.Run("tap AdvertiseButtonClose", "wait 1");
			Assert.False(Play.Up("AdBanner"));

			// The banner was shown on this first visit, so the next three visits should go hidden,
			// hidden, shown, each reached by Escape back to the menu and then the book again.
			foreach (bool shown in new[] { false, false, true })
			{
				play.Run("key escape", "wait 4");
				ToMap(play, 1, false);
				Assert.Equal(shown, Play.Up("AdBanner"));
			}
		}
	}

	[Fact]
	public void TheAdBannerStaysHiddenOfflineAndAFailedRequestIsTriedAgainNextVisit()
	{
		using (Play play = new Play().Start("http://127.0.0.1:9"))	// connected, but nothing answers
		{
			ToMap(play, 1);
			Assert.False(Play.Up("AdBanner"));
			Assert.Equal(0, PreviewLabs.PlayerPrefs.GetInt("AD_SHOW_COUNT", 0));
			// Start again builds a new GameHost on the same save folder, this time with no API
			// URL.
			play.Start();	// offline: the visit is counted
			ToMap(play, 1);
			Assert.False(Play.Up("AdBanner"));
			Assert.Equal(1, PreviewLabs.PlayerPrefs.GetInt("AD_SHOW_COUNT", 0));
		}
	}
}
