/*
 * Drives the title and its side screens through the Play helper's command strings and checks the
 * scene afterwards. It looks up objects by their full hierarchy paths and reads UI labels and the
 * prefs store directly. The containers are opened by calling Root methods, not by tapping. Title
 * and Answer set up a game and pass the arithmetic gate. The tests cover the parent pages,
 * information, the advertisement web view, the parent panel banner, the debug panel, and the
 * writing of the save file on pause and quit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

/// <summary>Screens that start from public calls, the debug panel, and prefs flushed on pause and quit.</summary>
public class ScreensTests
{
	/// <summary>
	/// Hierarchy paths for the screens under test, so each assertion names a full path and not a
	/// bare object name.
	/// </summary>
	const string ForParent = "Root/Camera/ContainerForParent", Page01 = ForParent + "/AnchorMiddleCenter/Page01";
	const string Info = "Root/Camera/ContainerInformation", Advertise = "Root/Camera/ContainerAdvertise";
	const string Panel = "Root/Camera/ContainerMain/ParentPanel", Gate = "Root/Camera/ContainerChildLock";

	/// <summary>
	/// Looked up on every access, not cached, because each test starts a new game and a cached
	/// component would point at the previous scene.
	/// </summary>
	static Controller.Main.Root Root { get { return GameObject.Find("Root").GetComponent<Controller.Main.Root>(); } }
	/// <summary>
	/// A path counts as tappable only if Play.Up holds for it and the object has a BoxCollider2D,
	/// so a button that is drawn but has no collider yet fails this check.
	/// </summary>
	static bool Tappable(string path) { return Play.Up(path) && GameObject.Find(path).GetComponent<BoxCollider2D>() != null; }

	/// <summary>The API stand-in, read without mixing sync and async reads of its output.</summary>
	static Play Title(bool online = false)
	{
		// The event list is static, so it is cleared first; otherwise events from an earlier test
		// could satisfy Assert.Contains.
		FlurryManager.events.Clear();
		Play play = new Play();
		// With online set, Start gets the URL returned by play.StartServer(); otherwise it gets
		// null. The five-second wait lets the title settle before any test calls Root.
		return play.Start(online ? play.StartServer() : null).Run("wait 5");
	}

	/// <summary>Reads the gate's sum and taps the answer showing it (or another one).</summary>
	static void Answer(Play play, bool right)
	{
		// Splits the question label on spaces and treats words 1 and 3 as the two operands.
		string[] w = GameObject.Find(Gate + "/AnchorMiddleCenter/ChildLockQuestion").GetComponent<UILabel>().text.Split(' ');
		// For example, a question whose words 1 and 3 are "3" and "4" gives the sum "7".
		string sum = (int.Parse(w[1]) + int.Parse(w[3])).ToString();
		for (int i = 1; i <= 3; i++)
		{
			// Taps the first answer whose label equals the sum (right true) or differs from it
			// (right false). If no answer qualifies, nothing is tapped and the gate stays up.
			if ((GameObject.Find("ChildLockAnswer" + i + "Label").GetComponent<UILabel>().text == sum) == right) { play.Run("tap ChildLockAnswer" + i); return; }
		}
	}

	[Fact]
	public void ForParentShowsPage01OpensTheAgreementAfterTheGateThenPage02RegistersAndHides()
	{
		using (Play play = Title(true))
		{
			Root.ShowForParent();
			play.Run("wait 1");
			Assert.True(Play.Up(Page01 + "/Text01") && Tappable(Page01 + "/ButtonBack") && Tappable(ForParent + "/ButtonHome"));
			play.Run("tap " + Page01 + "/ButtonAgreement", "wait 0.5");
			// A wrong answer must leave the gate up and open no URL. Only after that does the
			// right answer hide it.
			Answer(play, false);
			Assert.True(Play.Up(Gate));
			Assert.Null(Application.lastOpenedURL);
			Answer(play, true);
			Assert.False(Play.Up(Gate));
			// The expected URL keeps the {locale} segment as literal text after the API URL.
			Assert.Equal(play.apiURL + "/{locale}/app/code0015/agreement/Android", Application.lastOpenedURL);
			Assert.Contains("ja_Action:Tap:ForParent:Agreement:After", FlurryManager.events);
			Root.containerTopForParent.LoadPage02();
			play.Run("wait 1");
			Assert.True(Play.Up(ForParent + "/AnchorMiddleCenter/Page02/Text02") && Play.Up(ForParent + "/AnchorTopLeft/ButtonHome"));
			play.Run("tap ButtonRegister", "wait 1");
			Assert.False(Play.Up(ForParent));
		}
	}

	[Fact]
	public void ForParentSlidesAwayByBackOrHomeAndEscapeHidesIt()
	{
		using (Play play = Title())
		{
			Root.ShowForParent();
			play.Run("wait 0.1");
			// One tenth of a second after ShowForParent the home button is not tappable yet, so
			// the screen refuses input while it is still coming in.
			Assert.False(Tappable(ForParent + "/ButtonHome"));
			play.Run("wait 1", "tap " + Page01 + "/ButtonBack", "wait 0.25");
			// A quarter second after Back the container still exists but has moved below y = -100,
			// so it slides down before it is removed.
			Assert.True(Play.Up(ForParent) && GameObject.Find(ForParent).transform.localPosition.y < -100f);
			play.Run("wait 0.5");
			Assert.False(Play.Up(ForParent));
			Root.ShowForParent();
			play.Run("wait 1", "tap " + ForParent + "/ButtonHome", "wait 1");
			Assert.False(Play.Up(ForParent));
			Root.ShowForParent();
			play.Run("wait 1", "key escape");
			Assert.False(Play.Up(ForParent));
			// Escape only hides the screen here; the host's quit flag stays false.
			Assert.False(play.host.quit);
		}
	}

	[Fact]
	public void InformationPagesThroughAnnouncementsOpensALinkAfterTheGateAndCloses()
	{
		using (Play play = Title(true))
		{
			Root.ShowContainer<Controller.Top.Information.Container>();
			play.Run("wait 1");
			// The online answer yields two announcements, so there is exactly one page to the
			// right of the first.
			Assert.Equal(2, Root.GetContainer<Controller.Top.Information.Container>().items.totalCount);
			Assert.False(Tappable(Info + "/ButtonMoveLeft"));
			play.Run("tap ButtonMoveRight", "wait 2");
			// The second page sits one page width to the left: index 1 × -1200 = -1200.
			Assert.Equal(-1200f, GameObject.Find(Info + "/Items").transform.localPosition.x);
			Assert.True(Tappable(Info + "/ButtonMoveLeft") && !Tappable(Info + "/ButtonMoveRight"));
			play.Run("tap ButtonMoveLeft", "wait 2", "tap ItemContent", "wait 0.5");
			Answer(play, true);
			Assert.Equal("example-app-news://1", Application.lastOpenedURL);
			play.Run("tap " + Info + "/ButtonClose", "wait 0.5");
			Assert.False(Play.Up(Info));
			Root.ShowContainer<Controller.Top.Information.Container>();
			play.Run("wait 1", "key escape");
			Assert.False(Play.Up(Info));
		}
	}

	[Fact]
	public void InformationClosesItself5SecondsAfterAFailedOrEmptyAnswer()
	{
		using (Play play = Title())
		{
			Root.ShowContainer<Controller.Top.Information.Container>();
			play.Run("wait 4.5");
			// With no server, the failure message is shown before 4.5 s have passed, and the
			// container is gone 0.6 s later.
			Assert.Equal("お知らせの取得に失敗しました", GameObject.Find(Info + "/Message").GetComponent<UILabel>().text);
			play.Run("wait 0.6");
			Assert.False(Play.Up(Info));
		}
		// Binding port 0 makes the OS pick a free port. The probe is stopped so that the
		// HttpListener can take the same port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		using (HttpListener empty = new HttpListener())
		{
			empty.Prefixes.Add(url + "/");
			empty.Start();
			// Answers exactly one request with found_count 0, which the screen shows as its "no
			// announcements" message.
			Task.Run(() =>
			{
				HttpListenerContext c = empty.GetContext();
				c.Response.OutputStream.Write(Encoding.UTF8.GetBytes("{\"found_count\": 0}"));
				c.Response.Close();
			});
			using (Play play = new Play().Start(url).Run("wait 5"))
			{
				Root.ShowContainer<Controller.Top.Information.Container>();
				play.Run("wait 4.5");
				Assert.Equal("お知らせはありません", GameObject.Find(Info + "/Message").GetComponent<UILabel>().text);
				play.Run("wait 0.6");
				Assert.False(Play.Up(Info));
			}
		}
	}

	[Fact]
	public void AdvertisePanelShowsItsPageInTheWebViewAndHidesItWithItsCloseButtonOrEscape()
	{
		using (Play play = Title(true))
		{
			Root.ShowContainer<Controller.Top.Advertise.Container>();
			play.Run("wait 1.5");
			Assert.True(WebMediator.visible);
			Assert.Equal(play.apiURL + "/{locale}/common/advertisement/static", WebMediator.url);
			// The web view sits 140 units below the top, presumably leaving room for the close
			// button above it.
			Assert.Equal(140, WebMediator.marginTop);
			play.Run("tap " + Advertise + "/AnchorTopRight/ButtonClose");
			Assert.False(WebMediator.visible);
			// Closing both hides the web view and points it at about:blank. The container itself
			// is only gone after the extra 0.6 s wait.
			Assert.Equal("about:blank", WebMediator.url);
			play.Run("wait 0.6");
			Assert.False(Play.Up(Advertise));
			Root.ShowContainer<Controller.Top.Advertise.Container>();
			play.Run("wait 1.5", "key escape");
			Assert.False(Play.Up(Advertise));
			Assert.False(WebMediator.visible);
		}
	}

	[Fact]
	public void ParentPanelBannerOpensItsLinkAfterTheGateIsOffWhilePausedAndCloses()
	{
		using (Play play = Title(true))
		{
			Root.containerTopMain.Instantiate<Controller.Common.ThomasInduction.ParentPanel>();
			play.Run("wait 1");
			// Scale 1 online and scale 0 offline (checked at the end) show that the banner appears
			// only when the API answered.
			Assert.Equal(1f, GameObject.Find(Panel + "/AdvertiseBanner").transform.localScale.x);
			play.Run("pause");
			// While paused, the banner's collider is disabled.
			Assert.False(GameObject.Find(Panel + "/AdvertiseBanner").GetComponent<Collider2D>().enabled);
			// Closing the gate with ChildLockClose must open no URL. Only the second tap followed
			// by a right answer opens the banner link.
			play.Run("resume", "tap AdvertiseBanner", "wait 0.5", "tap ChildLockClose");
			Assert.Null(Application.lastOpenedURL);
			play.Run("tap AdvertiseBanner", "wait 0.5");
			Answer(play, true);
			Assert.Equal("example-app-201://open", Application.lastOpenedURL);
			play.Run("tap " + Panel + "/ButtonClose", "wait 0.6");
			Assert.False(Play.Up(Panel));
		}
		using (Play play = Title())
		{
			Root.containerTopMain.Instantiate<Controller.Common.ThomasInduction.ParentPanel>();
			play.Run("wait 1");
			Assert.Equal(0f, GameObject.Find(Panel + "/AdvertiseBanner").transform.localScale.x);
		}
	}

	[Fact]
	public void DebugPanelResetsPrefsSetsTheClearedStageAndTogglesPrologueFlags()
	{
		using (Play play = Title())
		{
			PreviewLabs.PlayerPrefs.SetInt("currentMapNumber", 3);
			// Sequence: type 3, tick 1, reset, then type "x7" and tick 5. The reset removes the
			// map and stage keys, and "x7" leaves clearedStageNumber unset, so non-numeric input
			// stores nothing.
			play.Run("type 3", "toggle 1", "click Reset PlayerPrefs", "type x7", "toggle 5");
			Assert.False(PreviewLabs.PlayerPrefs.HasKey("currentMapNumber"));
			Assert.False(PreviewLabs.PlayerPrefs.HasKey("clearedStageNumber"));
			Assert.False(PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_01"));
			// Typing 7 sets the cleared stage to 7 and the current stage to 7 + 1 = 8. Flags 1 and
			// 3 become set; flag 5 was already set by the earlier "toggle 5", so this toggle
			// clears it.
			play.Run("type 7", "toggle 1", "toggle 3", "toggle 5", "click Clear AssetBundle Cache");
			Assert.Equal(7, PreviewLabs.PlayerPrefs.GetInt("clearedStageNumber"));
			Assert.Equal(8, PreviewLabs.PlayerPrefs.GetInt("currentStageNumber"));
			for (int map = 1; map <= 5; map++)
			{
				// Worked out: maps 1 and 3 are true, map 5 was flipped twice and is false, and
				// maps 2 and 4 were never set.
				Assert.Equal(map % 2 == 1 && map != 5, PreviewLabs.PlayerPrefs.GetBool("alreadySeenPrologue_0" + map));
			}
			// The panel's labels echo the typed number in brackets and mark ticked box 1 with [x].
			Assert.Contains("[7]", EngineHost.guiLabels);
			Assert.Contains("1 [x]", EngineHost.guiLabels);
		}
	}

	[Fact]
	public void PauseAndQuitFlushPrefsToTheSaveFileAndResumeDoesNot()
	{
		using (Play play = Title())
		{
			string file = Path.Combine(play.saveFolder, PreviewLabs.PlayerPrefs.FileName);
			play.Run("type 4", "resume");
			// Resume writes nothing, so the save file still does not exist.
			Assert.False(File.Exists(file));
			play.Run("pause");
			Assert.Contains("\"value\": 4", File.ReadAllText(file));
			// Quit writes the file again, now with 9.
			play.Run("resume", "type 9", "quit");
			Assert.Contains("\"value\": 9", File.ReadAllText(file));
			play.Start().Run("wait 5");
			// Restarting the same Play reloads the save: cleared stage 9, so current stage 9 + 1 =
			// 10.
			Assert.Equal(10, PreviewLabs.PlayerPrefs.GetInt("currentStageNumber"));
		}
	}
}
