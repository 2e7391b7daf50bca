/*
 * Plays stages by parsing the scene listing from play.host.Show() and issuing tap, drag, wait,
 * touch and key commands. Begin writes a prefs.json with the chosen progress before the game
 * starts, and ToStage walks from the menu to a stage mark. Drop matches conveyor pieces to ghost
 * slots by sprite character and rotation, and Clear repeats Drop until the stage ends. The tests
 * then read the root's stage numbers, the last sound played, logged lines and the save file.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The stage, played with typed commands read off the `show` listing.</summary>
public class StageTests
{
	const string Stage = "Root/Camera/ContainerStage";

	// A slot's ghost or a conveyor piece's block, as `show` lists it: path, x, character, rotation.
	static readonly Regex Part = new Regex(@"^(\S+?)(/Mino/MinoGhost|/StageMinoConveyorItemMino/Mino/MinoBlock) \((-?\d+),\S+ sprite \S+_(\d\d)(?: rotation (\d+))? alpha", RegexOptions.Multiline);

	static Controller.Main.Root Root { get { return GameObject.Find("Root").GetComponent<Controller.Main.Root>(); } }

	/// <summary>A game whose save holds this progress and the map's prologue as seen.</summary>
	static Play Begin(int map, int cleared, bool premium = false, bool online = false)
	{
		Play play = new Play();
		Directory.CreateDirectory(play.saveFolder);
		// The save file is written before Start, so the game loads it at launch. Begin(1, 0), for
		// example, stores cleared 0, current 1 and alreadySeenPrologue_01 true.
		File.WriteAllText(Path.Combine(play.saveFolder, "prefs.json"), "{" + Int("clearedStageNumber", cleared) + "," + Int("currentStageNumber", cleared + 1)
			+ ",\"alreadySeenPrologue_0" + map + "\":{\"type\":\"bool\",\"value\":true}}");
		// Premium is set before Start, so the game already sees it when the menu first checks the
		// books.
		if (premium) { BugoSDK.BugoHelper.SetPremiumAccount(true); }
		return play.Start(online ? play.StartServer() : null);
	}

	/// <summary>
	/// Builds one entry in the same shape the file uses. Saved strips whitespace, so assertions can
	/// match the file against this text.
	/// </summary>
	static string Int(string key, int value) { return "\"" + key + "\":{\"type\":\"int\",\"value\":" + value + "}"; }

	static Play ToStage(Play play, int map, int stage, string wait = "wait 10")
	{
		// The stage is zero-padded to two digits, so stage 3 taps mark_03. The final wait defaults
		// to ten seconds, which covers the stage intro.
		return play.ToMenu().Run("tap book_0" + map, "wait 5", "tap mark_" + stage.ToString("D2"), wait);
	}

	/// <summary>
	/// Drags the first piece on screen to a slot that wants it (with fit false, to one that does
	/// not; with to, to that object) and returns where it went, or null; with tap, only taps it.
	/// </summary>
	static string Drop(Play play, bool fit = true, string to = null, bool tap = false)
	{
		List<Match> slots = new List<Match>(), pieces = new List<Match>();
		foreach (Match m in Part.Matches(play.host.Show()))
		{
			// Ghosts are empty slots. Conveyor blocks count only while |x| < 900, which keeps out
			// pieces that have moved off screen.
			if (m.Groups[2].Value.EndsWith("Ghost")) { slots.Add(m); }
			else if (m.Groups[1].Value.Contains("stage_mino_conveyor/") && System.Math.Abs(int.Parse(m.Groups[3].Value)) < 900) { pieces.Add(m); }
		}
		foreach (Match piece in pieces)
		{
			// Character plus rotation identifies a piece. A piece with no rotation group has only
			// its character as the key.
			string key = piece.Groups[4].Value + piece.Groups[5].Value;
			Match slot = slots.Find(m => (m.Groups[4].Value + m.Groups[5].Value == key) == fit);
			// With tap the target is "", not null, so the first piece is always used. Otherwise,
			// if no slot suits a piece, the next piece is tried.
			string target = tap ? "" : to ?? (slot == null ? null : slot.Groups[1].Value);
			if (target != null)
			{
				play.Run(tap ? "tap " + piece.Groups[1].Value : "drag " + piece.Groups[1].Value + " " + target);
				return tap ? piece.Groups[1].Value : target;
			}
		}
		return null;
	}

	static void Clear(Play play)
	{
		// Gives up after 200 attempts. It waits half a second whenever no piece currently has a
		// target, so new pieces can roll in.
		for (int i = 0; i < 200 && !Root.containerGameStage.stage.isClearOrFailure; i++)
		{
			if (Drop(play) == null) { play.Run("wait 0.5"); }
		}
		// isClearOrFailure is true on failure as well, so this only proves that the stage ended.
		Assert.True(Root.containerGameStage.stage.isClearOrFailure);
	}

	static string Title() { return GameObject.Find(Stage + "/AnchorMiddleCenter/stage/StageTitle/StageTitleLabel").GetComponent<UILabel>().text; }

	/// <summary>
	/// Whitespace is removed so the formatting of the file does not affect Contains checks built
	/// with Int.
	/// </summary>
	static string Saved(Play play) { return Regex.Replace(File.ReadAllText(Path.Combine(play.saveFolder, "prefs.json")), @"\s", ""); }

	[Fact]
	public void APieceFillsTheSlotThatWantsItAndIsThrownAwayElsewhere()
	{
		List<string> log = new List<string>();
		System.Action<string> listen = log.Add;
		Debug.onLog += listen;
		using (Play play = ToStage(Begin(1, 0), 1, 1))
		{
			// No dummies on stage 1: every piece on the conveyor fits a slot.
			string listing = play.host.Show();
			foreach (Match piece in Part.Matches(listing))
			{
				// Every matched part, ghost or block, must have a ghost sprite with the same
				// character and rotation in the listing, or with " alpha" when there is no
				// rotation.
				Assert.Contains("_ghost_" + piece.Groups[4].Value + (piece.Groups[5].Success ? " rotation " + piece.Groups[5].Value : " alpha"), listing);
			}
			// Down on a piece selects it; down and up elsewhere throw it away, as do releases off a
			// slot and over a wrong one.
			Transform held = GameHost.Find(Drop(play, tap: true)).transform;
			Assert.NotNull(held.Find("StageMinoConveyorItemMino/Mino/MinoHighlight"));
			play.Run("tap " + Stage + "/King", "wait 1");
			// Tapping the king with a piece selected plays the rejection sound exactly once.
			Assert.Single(log, "SE game_mino_ng");
			Assert.NotNull(Drop(play, to: Stage + "/King"));
			play.Run("wait 1");
			string wrong = Drop(play, false);
			// The drop on the king and the drop on the wrong slot each add one rejection, giving
			// three in total, and both leave nothing selected.
			Assert.Equal(3, log.FindAll(l => l == "SE game_mino_ng").Count);
			Assert.Null(Root.containerGameStage.stage.selectedMino);
			Assert.NotNull(GameHost.Find(wrong + "/Mino/MinoGhost"));

			string slot = Drop(play);
			Assert.Equal("game_mino_ok", ZennoVik.ResourceLoader.instance.lastSE);
			play.Run("wait 1");
			// After a right drop, the slot's ghost is replaced by a placed block.
			Assert.NotNull(GameHost.Find(slot + "/Mino/MinoBlock"));
			Assert.Null(GameHost.Find(slot + "/Mino/MinoGhost"));

			// A piece held down keeps its place on the conveyor until the finger lifts.
			string item = Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7]";
			Transform onBelt = GameHost.Find(item).transform;
			Vector2 at = play.host.ScreenPointOf(item + "/StageMinoConveyorItemMino");
			// Sends a raw touch at the piece's screen point, so the finger stays down across the
			// waits.
			EngineHost.Touch(0, at, TouchPhase.Began);
			play.Run("wait 0.1");
			float x = onBelt.position.x;
			play.Run("wait 1");
			Assert.Equal(x, onBelt.position.x);
			EngineHost.Touch(0, at, TouchPhase.Ended);
			play.Run("wait 1");
			// The belt moves the item toward smaller x once the finger lifts.
			Assert.True(onBelt.position.x < x);
		}
		Debug.onLog -= listen;
	}

	[Fact]
	public void ClearingStage1SavesProgressAndLoadsStage2InPlace()
	{
		using (Play play = ToStage(Begin(1, 0), 1, 1))
		{
			Clear(play);
			// Twelve seconds cover the clear effect and the loading of the next stage, which
			// happens without going back to the map.
			play.Run("wait 12");
			Assert.Contains(Int("clearedStageNumber", 1), Saved(play));
			Assert.Contains(Int("currentStageNumber", 2), Saved(play));
			Assert.Equal("关卡2", Title());
		}
	}

	[Fact]
	public void AFirstClearWithAMonumentStampsTheMapThenSaves()
	{
		using (Play play = ToStage(Begin(1, 2), 1, 3))
		{
			Clear(play);
			play.Run("wait 15.5");
			// At 15.5 s the map is still running its effect, and the root still reports cleared 2.
			Assert.Equal(Controller.Game.Map.Container.State.Effecting, Root.containerGameMap.state);
			Assert.Equal(2, Root.clearedStageNumber);
			play.Run("wait 5");
			Assert.True(Play.Up("Root/Camera/ContainerMap/AnchorBottomRight/ButtonNext"));
			Vector3 seal = GameObject.Find("Root/Camera/ContainerMap/StampSeal").transform.position;
			// After the effect the stamp sits at (530, -290), and only then do the numbers become
			// cleared 3 and current 4.
			Assert.Equal(new Vector2(530, -290), new Vector2(seal.x, seal.y));
			Assert.Equal(3, Root.clearedStageNumber);
			Assert.Equal(4, Root.currentStageNumber);
			// The save file shows the new current stage only after the pause flush.
			play.Run("pause");
			Assert.Contains(Int("currentStageNumber", 4), Saved(play));
		}
	}

	[Fact]
	public void AReplayKeepsTheClearedNumberAndTheMapsLastStageReturnsToTheMap()
	{
		using (Play play = ToStage(Begin(1, 20), 1, 9))
		{
			Clear(play);
			play.Run("wait 15");
			Assert.False(Play.Up(Stage));
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/mark_09"));
			// Replaying stage 9 with 20 cleared keeps 20, while current becomes 9 + 1 = 10.
			Assert.Contains(Int("clearedStageNumber", 20), Saved(play));
			Assert.Contains(Int("currentStageNumber", 10), Saved(play));
		}
	}

	[Fact]
	public void PauseStopsTheConveyorHelpKeepsThePauseAndBackGivesUp()
	{
		using (Play play = ToStage(Begin(1, 3), 1, 2))
		{
			play.Run("tap MenuButtonPause", "wait 1");
			// The pause blackout is drawn at alpha 0.25.
			Assert.Equal(0.25f, GameObject.Find(Stage + "/BlackOut").GetComponent<Controller.Game.Stage.BlackOut>().alpha);
			string conveyor = Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7]";
			Transform item = GameHost.Find(conveyor).transform;
			float x = item.position.x;
			play.Run("drag " + conveyor + " " + Stage + "/King", "wait 1");
			// While paused, a drag neither moves the belt nor plays the rejection sound.
			Assert.Equal(x, item.position.x);
			Assert.NotEqual("game_mino_ng", ZennoVik.ResourceLoader.instance.lastSE);

			play.Run("key escape", "wait 1");
			Assert.False(Play.Up(Stage + "/BlackOut"));
			Assert.True(item.position.x < x);

			play.Run("tap MenuButtonPause", "wait 1", "tap MenuButtonHelp", "wait 2");
			// Opening help makes the king sleep. Closing it wakes him, and the game is still
			// paused underneath.
			Assert.Equal("GameKingSleep", Root.containerGameStage.king.atlasName);
			// While the help is up, neither the pause button nor Escape reaches the menu under it.
			play.Run("tap MenuButtonPause", "key escape", "wait 1", "tap ItemButtonClose", "wait 2");
			Assert.False(Play.Up("Root/Camera/ContainerHelp"));
			Assert.Equal("GameKingWake", Root.containerGameStage.king.atlasName);
			Assert.True(Play.Up(Stage + "/BlackOut"));
			x = item.position.x;
			play.Run("wait 1");
			Assert.Equal(x, item.position.x);

			play.Run("tap MenuButtonPause", "wait 1");
			Assert.False(Play.Up(Stage + "/BlackOut"));
			Assert.True(item.position.x < x);

			// The king's voices go on after a resume, also when the same king is drawn again.
			List<string> log = new List<string>();
			System.Action<string> listen = log.Add;
			Debug.onLog += listen;
			// Pauses and resumes up to 40 times until the same king is shown before and after.
			// This covers the case where the same king is drawn again.
			for (int i = 0; i < 40; i++)
			{
				string shown = Root.containerGameStage.king.atlasName;
				play.Run("tap MenuButtonPause", "wait 1", "tap MenuButtonPause", "wait 1");
				if (shown == Root.containerGameStage.king.atlasName) { break; }
			}
			log.Clear();
			play.Run("wait 3");
			Debug.onLog -= listen;
			// Voice lines are logged with a "Voice King/" prefix, and at least one must follow
			// within three seconds.
			Assert.Contains(log, l => l.StartsWith("Voice King/"));

			play.Run("tap MenuButtonPause", "wait 1", "tap MenuButtonBack", "wait 6");
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/mark_02"));
			Assert.False(Play.Up(Stage));
			// Giving up keeps cleared 3 but sets current to the abandoned stage 2.
			Assert.Equal(3, Root.clearedStageNumber);
			Assert.Equal(2, Root.currentStageNumber);
		}
	}

	[Fact]
	public void TimeUpOnMap5TurnsPiecesToStoneAndOffersRetryAndRetire()
	{
		using (Play play = ToStage(Begin(5, 48, premium: true), 5, 49))
		{
			// Stage 49 runs HIGH: 0.15 a physics step, 7.5 a second.
			UIPanel clip = GameObject.Find(Stage + "/AnchorMiddleCenter/stage/Progress/ProgressClip").GetComponent<UIPanel>();
			float x = clip.baseClipRegion.x;
			play.Run("wait 1");
			// One second of movement must shift the clip region by 7 to 8 units.
			Assert.InRange(x - clip.baseClipRegion.x, 7f, 8f);
			play.Run("wait 35");
			Assert.True(Play.Up(Stage + "/AnchorMiddleCenter/stage/TimeUp/TimeUpButtonRetry"));
			// Time up turns placed and empty pieces on the first line to stone and shows Retry.
			Assert.True(Play.Up(Stage + "/AnchorMiddleCenter/stage/stage_mino_lines/stage_mino_line_01/StageMinoLineItem/Mino/MinoStone"));
			Assert.Equal("Stage/05_once_more", ZennoVik.ResourceLoader.instance.lastVoice);

			play.Run("tap TimeUpButtonRetry", "wait 12");
			Assert.False(Root.containerGameStage.stage.isClearOrFailure);
			// Retry restarts in place with the stage unfinished, and the title label reads the
			// expected text.
			Assert.Equal("进阶关卡6", Title());
			play.Run("wait 35", "tap TimeUpButtonRetire", "wait 6");
			Assert.False(Play.Up(Stage));
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/mark_49"));
			// Retire returns to stage 49's mark on the map without raising the cleared number
			// above 48.
			Assert.Equal(48, Root.clearedStageNumber);
		}
	}

	[Fact]
	public void ClearingStage43OnlineStoresTheCountFromTheAPI()
	{
		using (Play play = ToStage(Begin(4, 42, premium: true, online: true), 4, 43))
		{
			Clear(play);
			play.Run("wait 1");
			// Online, the count returned by the API is stored as countMaster. Offline, the key is
			// never written.
			Assert.Equal(12346, PreviewLabs.PlayerPrefs.GetInt("countMaster", 0));
		}
		using (Play play = ToStage(Begin(4, 42, premium: true), 4, 43))
		{
			Clear(play);
			play.Run("wait 1");
			Assert.False(PreviewLabs.PlayerPrefs.HasKey("countMaster"));
		}
	}

	[Fact]
	public void MapsOneToFourHaveNoTimeBarAndEscapeWaitsForTheCurtain()
	{
		using (Play play = ToStage(Begin(1, 1), 1, 2, "wait 3"))
		{
			// Three seconds in, the curtain is still moving, so Escape does not pause.
			play.Run("key escape", "wait 1");
			Assert.False(Play.Up(Stage + "/BlackOut"));
			play.Run("wait 8");
			// Maps 1 to 4 have no progress bar; after the curtain, Escape brings up the blackout.
			Assert.False(Play.Up(Stage + "/AnchorMiddleCenter/stage/Progress"));
			play.Run("key escape", "wait 1");
			Assert.True(Play.Up(Stage + "/BlackOut"));
		}
	}
}
