/*
 * Walks from the title through the menu to the map using raw touches and command strings. It
 * checks button scale, sound effects, background music, the containers held by Root, and the
 * contents of the save file. ToMenuWithReview lands on the menu with the review prompt still up,
 * and Touch sends a raw touch and then steps two frames so the response can be read. The tests
 * cover the start button, the review prompt, the download screen, the wait image, help paging,
 * leaving the menu, and opening books into the map.
 */
using System.IO;
using UnityEngine;
using Xunit;
using Main = Controller.Main.Root;

public class TitleToMapTests
{
	const string Screen = "Root/Camera/ContainerMain";
	const string Start = Screen + "/AnchorMiddleCenter/ButtonStart";
	const string Book = Screen + "/AnchorMiddleCenter/book_0";
	const string Later = "Root/Camera/ContainerReview/AnchorMiddleCenter/ReviewButtonLater";
	const string Map = "Root/Camera/ContainerMap";

	static Main Root { get { return GameObject.Find("Root").GetComponent<Main>(); } }
	/// <summary>
	/// The last sound effect played, read from the loader after each action.
	/// </summary>
	static string SE { get { return ZennoVik.ResourceLoader.instance.lastSE; } }
	/// <summary>
	/// The menu counts as shown while Root holds a menu container.
	/// </summary>
	static bool OnMenu { get { return Root.GetContainer<Controller.Menu.Main.Container>() != null; } }

	// The title, then the menu with the review prompt a fresh save meets there still up.
	static Play ToMenuWithReview(Play play)
	{
		// Five seconds let the title settle, and two seconds cover the download screen before the
		// menu.
		return play.Run("wait 5", "tap " + Start, "wait 2");
	}

	static void Touch(Play play, Vector2 at, TouchPhase phase)
	{
		EngineHost.Touch(0, at, phase);
		// Two frames let the press handler apply the new scale before it is read.
		play.host.Frames(2);
	}

	[Fact]
	public void StartButtonGrowsOnPressRestoresOnSlideOffAndTapOpensTheMenu()
	{
		using (Play play = new Play().Start())
		{
			play.Run("wait 5");
			Controller.Top.Main.ButtonStart button = Root.containerTopMain.buttonStart;
			Vector3 rest = button.scale;
			Touch(play, play.host.ScreenPointOf(Start), TouchPhase.Began);
			// Pressing grows the button to 1.2 times its resting width, checked to three decimal
			// places.
			Assert.Equal(rest.x * 1.2f, button.scale.x, 3);
			Touch(play, new Vector2(1900, 100), TouchPhase.Moved);
			// Sliding off to (1900, 100) restores the width. Releasing there starts neither the
			// download nor the menu.
			Assert.Equal(rest.x, button.scale.x, 2);
			Touch(play, new Vector2(1900, 100), TouchPhase.Ended);
			play.Run("wait 1");
			Assert.Null(Root.GetContainer<Controller.Top.Download.Container>());
			Assert.False(OnMenu);

			play.Run("tap " + Start);
			Assert.Equal("top_button_01", SE);
			// The download screen comes first. After two seconds it is removed, and so is the
			// title container, leaving the menu.
			Assert.True(Play.Up("Root/Camera/ContainerDownload"));
			play.Run("wait 2");
			Assert.True(OnMenu);
			Assert.Null(Root.GetContainer<Controller.Top.Main.Container>());
			Assert.Null(Root.GetContainer<Controller.Top.Download.Container>());
			foreach (string part in new[] { "book_01", "book_05", "King", "Balloon" }) { Assert.True(Play.Up(Screen + "/AnchorMiddleCenter/" + part)); }
			Assert.True(Play.Up(Screen + "/AnchorTopLeft/ButtonHome"));
			Assert.True(Play.Up(Screen + "/AnchorBottomRight/AppLink"));
			Assert.Equal("menu", ZennoVik.ResourceLoader.instance.currentBGM);
		}
	}

	[Fact]
	public void ReviewPromptMeetsAFreshSaveOnceClosesWithLaterAndBlocksTapsWhileUp()
	{
		using (Play play = ToMenuWithReview(new Play().Start()))
		{
			Assert.True(Play.Up(Later));
			// While the review prompt is up, a book tap does not leave the menu.
			play.Run("tap " + Book + "1", "wait 1");
			Assert.True(OnMenu);
			play.Run("tap " + Later, "wait 1");
			Assert.False(Play.Up("Root/Camera/ContainerReview"));
			play.Run("tap " + Screen + "/AnchorTopLeft/ButtonHome", "wait 1", "tap " + Start, "wait 2");
			Assert.True(OnMenu);
			// After the prompt is dismissed with Later, a second visit to the menu does not show
			// it again.
			Assert.False(Play.Up("Root/Camera/ContainerReview"));
		}
	}

	[Fact]
	public void EscapeOnTheDownloadScreenHidesItAndTheMenuNeverComes()
	{
		using (Play play = new Play().Start())
		{
			// Escape right after Start removes the download screen before the menu arrives, and
			// the app does not quit.
			play.Run("wait 5", "tap " + Start, "key escape", "wait 2");
			Assert.Null(Root.GetContainer<Controller.Top.Download.Container>());
			Assert.False(OnMenu);
			Assert.True(Play.Up(Start));
			Assert.False(play.host.quit);
		}
	}

	[Fact]
	public void WaitImageTogglesItsAnimationOnEachFingerDown()
	{
		using (Play play = new Play().Start().ToMenu())
		{
			Root.ShowWaitTexture();
			play.Run("wait 0.2", "tap Root/King");
			Assert.Equal("top_button_01", SE);
			// Each tap flips the sprite between action_ and king_ names, with a different sound
			// for each direction.
			Assert.StartsWith("action_", GameObject.Find("Root/King").GetComponent<UISprite>().spriteName);
			play.Run("tap Root/King");
			Assert.Equal("top_button_02", SE);
			Assert.StartsWith("king_", GameObject.Find("Root/King").GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void HelpPagesThroughSixPagesAndClosesWithCloseOrBack()
	{
		using (Play play = new Play().Start())
		{
			play.Run("wait 5", "tap " + Screen + "/AnchorTopLeft/ButtonHelp", "wait 1");
			Controller.Common.Help.Items items = Root.containerHelp.items;
			// A tap on the left side of the first page stays on index 0.
			play.Run("tap 664 768", "wait 1");
			Assert.Equal(0, items.currentIndex);
			for (int page = 1; page <= 5; page++)
			{
				play.Run("tap 1384 768", "wait 1");
				Assert.Equal(page, items.currentIndex);
			}
			// On the last page a right tap does nothing, so the left tap that follows lands on 4.
			play.Run("tap 1384 768", "wait 1", "tap 664 768", "wait 1");
			Assert.Equal(4, items.currentIndex);
			// A second tap on the arrow while its page still slides out ends on the same next page.
			string arrow = "tap Root/Camera/ContainerHelp/AnchorMiddleCenter/Items/Item[5]/ItemButtonMoveRight";
			play.Run(arrow, "wait 0.2", arrow, "wait 1");
			Assert.Equal(5, items.currentIndex);
			// Index 5 × -1200 = -6000, so the second arrow tap during the slide does not skip a
			// page.
			Assert.Equal(-6000f, items.transform.localPosition.x);
			play.Run("tap 1544 1148", "wait 1");
			Assert.False(Play.Up("Root/Camera/ContainerHelp"));
			Assert.True(Play.Up(Start));

			play.Run("tap " + Screen + "/AnchorTopLeft/ButtonHelp", "wait 1");
			for (int page = 1; page <= 5; page++) { play.Run("tap 1384 768", "wait 1"); }
			// On the last page, a tap at this point also closes help.
			play.Run("tap 1024 368", "wait 1");
			Assert.False(Play.Up("Root/Camera/ContainerHelp"));
		}
	}

	[Fact]
	public void HomeButtonAndEscapeLeaveTheMenuForTheTitle()
	{
		using (Play play = ToMenuWithReview(new Play().Start()))
		{
			// The first Escape only dismisses the review prompt; the second leaves the menu and
			// brings back the title music.
			play.Run("key escape");
			Assert.False(Play.Up("Root/Camera/ContainerReview"));
			Assert.True(OnMenu);
			play.Run("key escape", "wait 1");
			Assert.False(OnMenu);
			Assert.True(Play.Up(Start));
			Assert.Equal("top", ZennoVik.ResourceLoader.instance.currentBGM);

			play.Run("tap " + Start, "wait 2", "tap " + Screen + "/AnchorTopLeft/ButtonHome", "wait 1");
			Assert.False(OnMenu);
			Assert.True(Play.Up(Start));
		}
	}

	[Fact]
	public void BookOneSavesTheMapAndOpensCurtainAndMap()
	{
		using (Play play = new Play().Start().ToMenu())
		{
			play.Run("tap " + Book + "1");
			Assert.Equal("menu_select_ok", SE);
			// The map number is already in prefs.json at the moment of the tap, before any wait.
			Assert.Contains("currentMapNumber", File.ReadAllText(Path.Combine(play.saveFolder, "prefs.json")));
			play.Run("wait 2");
			Assert.False(OnMenu);
			Assert.True(Play.Up("Root/Camera/ContainerCurtain/AnchorMiddleLeft/CurtainLeft"));
			Assert.True(Root.containerGameCurtain.isOpend);
			Assert.Equal("map", ZennoVik.ResourceLoader.instance.currentBGM);
			foreach (string part in new[] { "map/MapPicture", "map/MapTitle", "map/MapKing", "map/mark_01", "AnchorTopLeft/ButtonBack" }) { Assert.True(Play.Up(Map + "/" + part), part); }
			// Once the map is open, the wait image under Root is not shown.
			Assert.False(Play.Up("Root/King"));
		}
	}

	[Fact]
	public void BooksPastOneNeedPremiumThenProgressAndALockedBookSaysNo()
	{
		using (Play play = new Play().Start())
		{
			PreviewLabs.PlayerPrefs.SetInt("clearedStageNumber", 9);
			play.ToMenu().Run("tap " + Book + "2", "wait 2");
			Assert.True(OnMenu);
			// Without premium, book 2 stays on the menu and the map number stays 1, even with nine
			// stages cleared.
			Assert.Equal(1, Root.currentMapNumber);

			BugoSDK.BugoHelper.SetPremiumAccount(true);
			play.Run("wait 0.1", "tap " + Book + "3", "wait 2");
			// With premium, book 3 is still refused when only nine stages are cleared, while book
			// 2 opens map 2.
			Assert.Equal("menu_select_ng", SE);
			Assert.True(OnMenu);
			play.Run("tap " + Book + "2", "wait 2");
			Assert.Equal(2, Root.currentMapNumber);
			Assert.Equal(2, Root.mapSetting.number);
			Assert.True(Play.Up(Map + "/map/MapTitle"));
		}
	}

	[Fact]
	public void BackButtonOrEscapeWithTheCurtainOpenReturnsToTheMenu()
	{
		using (Play play = new Play().Start().ToMenu())
		{
			play.Run("tap " + Book + "1", "wait 2", "tap " + Map + "/AnchorTopLeft/ButtonBack", "wait 2");
			Assert.True(OnMenu);
			Assert.Null(Root.GetContainer<Controller.Game.Map.Container>());
			// Back removes both the map and the curtain containers, not just hides them.
			Assert.Null(Root.GetContainer<Controller.Game.Curtain.Container>());

			play.Run("tap " + Book + "1", "wait 2");
			Root.containerGameCurtain.Close();
			// With the curtain closed, Escape is ignored and the map stays; once the curtain is
			// open, Escape returns to the menu.
			play.Run("key escape", "wait 1");
			Assert.True(Play.Up(Map));
			Assert.False(OnMenu);
			Root.containerGameCurtain.Open();
			play.Run("wait 1", "key escape", "wait 2");
			Assert.True(OnMenu);
			Assert.False(Play.Up(Map));
		}
	}
}
