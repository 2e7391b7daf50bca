using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// The stage: pieces dragged from the conveyor to the slots, clear and save, pause, give up, time
/// attack and the count, played with typed commands read off the `show` listing.
/// </summary>
public class StageTests
{
	const string Stage = "Root/Camera/ContainerStage";

	// A slot's ghost or a conveyor piece's block, as `show` lists it: path, x, character, rotation.
	static readonly Regex Part = new Regex(@"^(\S+?)(/Mino/MinoGhost|/StageMinoConveyorItemMino/Mino/MinoBlock) \((-?\d+),\S+ sprite \S+_(\d\d)(?: rotation (\d+))? alpha", RegexOptions.Multiline);

	static System.Diagnostics.Process server;

	static Controller.Main.Root Root { get { return GameObject.Find("Root").GetComponent<Controller.Main.Root>(); } }

	/// <summary>A game whose save holds this progress and the map's prologue as seen.</summary>
	static Play Begin(int map, int cleared, bool premium = false, bool online = false)
	{
		Play play = new Play();
		Directory.CreateDirectory(play.saveFolder);
		File.WriteAllText(Path.Combine(play.saveFolder, "prefs.json"), "{" + Int("clearedStageNumber", cleared) + "," + Int("currentStageNumber", cleared + 1)
			+ ",\"alreadySeenPrologue_0" + map + "\":{\"type\":\"bool\",\"value\":true}}");
		if (premium) { BugoSDK.BugoHelper.SetPremiumAccount(true); }
		return play.Start(online ? StartServer() : null);
	}

	/// <summary>
	/// The API stand-in on a free port (Play.StartServer mixes synchronous and asynchronous reads
	/// of its output, which Process refuses); ended by the test.
	/// </summary>
	static string StartServer()
	{
		server = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Server.dll") + " 0") { RedirectStandardOutput = true, UseShellExecute = false });
		string first = server.StandardOutput.ReadLine();
		server.StandardOutput.ReadToEndAsync();
		return first.Substring(first.IndexOf("http")).TrimEnd('/');
	}

	static string Int(string key, int value) { return "\"" + key + "\":{\"type\":\"int\",\"value\":" + value + "}"; }

	static Play ToStage(Play play, int map, int stage)
	{
		return play.Run("wait 5", "tap Root/Camera/ContainerMain/AnchorMiddleCenter/ButtonStart", "wait 3", "tap book_0" + map, "wait 5", "tap mark_" + stage.ToString("D2"), "wait 10");
	}

	/// <summary>Drags a piece on screen to a slot that wants it (or, with fit false, to one that does not).</summary>
	static string Drop(Play play, bool fit = true)
	{
		List<Match> slots = new List<Match>(), pieces = new List<Match>();
		foreach (Match m in Part.Matches(play.host.Show()))
		{
			if (m.Groups[2].Value.EndsWith("Ghost")) { slots.Add(m); }
			else if (m.Groups[1].Value.Contains("stage_mino_conveyor/") && System.Math.Abs(int.Parse(m.Groups[3].Value)) < 900) { pieces.Add(m); }
		}
		foreach (Match piece in pieces)
		{
			foreach (Match slot in slots)
			{
				if ((piece.Groups[4].Value + piece.Groups[5].Value == slot.Groups[4].Value + slot.Groups[5].Value) == fit)
				{
					play.Run("drag " + piece.Groups[1].Value + " " + slot.Groups[1].Value);
					return slot.Groups[1].Value;
				}
			}
		}
		return null;
	}

	static void Clear(Play play)
	{
		for (int i = 0; i < 200 && !Root.containerGameStage.stage.isClearOrFailure; i++)
		{
			if (Drop(play) == null) { play.Run("wait 0.5"); }
		}
		Assert.True(Root.containerGameStage.stage.isClearOrFailure);
	}

	static string Saved(Play play) { return File.ReadAllText(Path.Combine(play.saveFolder, "prefs.json")).Replace(" ", "").Replace("\n", "").Replace("\r", ""); }

	[Fact]
	public void APieceFillsTheSlotThatWantsItAndIsThrownAwayElsewhere()
	{
		using (Play play = ToStage(Begin(1, 0), 1, 1))
		{
			// No dummies on stage 1: every piece on the conveyor fits a slot.
			string listing = play.host.Show();
			foreach (Match piece in Part.Matches(listing))
			{
				Assert.Contains("_ghost_" + piece.Groups[4].Value + (piece.Groups[5].Success ? " rotation " + piece.Groups[5].Value : " alpha"), listing);
			}
			Transform item = GameHost.Find(Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7]").transform;
			play.Run("tap " + Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7]");
			Assert.NotNull(item.Find("StageMinoConveyorItemMino/Mino/MinoHighlight"));
			Assert.NotNull(Drop(play, false));
			Assert.Equal("game_mino_ng", ZennoVik.ResourceLoader.instance.lastSE);
			play.Run("drag " + Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7] " + Stage + "/King");
			Assert.Equal("game_mino_ng", ZennoVik.ResourceLoader.instance.lastSE);
			Assert.Null(Root.containerGameStage.stage.selectedMino);

			string slot = Drop(play);
			Assert.Equal("game_mino_ok", ZennoVik.ResourceLoader.instance.lastSE);
			play.Run("wait 1");
			Assert.NotNull(GameHost.Find(slot + "/Mino/MinoBlock"));
			Assert.Null(GameHost.Find(slot + "/Mino/MinoGhost"));
		}
	}

	[Fact]
	public void ClearingStage1SavesProgressAndLoadsStage2InPlace()
	{
		using (Play play = ToStage(Begin(1, 0), 1, 1))
		{
			Clear(play);
			play.Run("wait 12");
			Assert.Contains(Int("clearedStageNumber", 1), Saved(play));
			Assert.Contains(Int("currentStageNumber", 2), Saved(play));
			Assert.Equal("关卡2", GameObject.Find(Stage + "/AnchorMiddleCenter/stage/StageTitle/StageTitleLabel").GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void AFirstClearWithAMonumentStampsTheMapThenSaves()
	{
		using (Play play = ToStage(Begin(1, 2), 1, 3))
		{
			Clear(play);
			play.Run("wait 15.5");
			Assert.Equal(Controller.Game.Map.Container.State.Effecting, Root.containerGameMap.state);
			Assert.Equal(2, Root.clearedStageNumber);
			play.Run("wait 5");
			Assert.True(Play.Up("Root/Camera/ContainerMap/AnchorBottomRight/ButtonNext"));
			Vector3 seal = GameObject.Find("Root/Camera/ContainerMap/StampSeal").transform.position;
			Assert.Equal(new Vector2(530, -290), new Vector2(seal.x, seal.y));
			Assert.Equal(3, Root.clearedStageNumber);
			Assert.Equal(4, Root.currentStageNumber);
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
			Assert.Contains(Int("clearedStageNumber", 20), Saved(play));
			Assert.Contains(Int("currentStageNumber", 10), Saved(play));
		}
	}

	[Fact]
	public void PauseStopsTheConveyorHelpPutsTheKingToSleepAndBackGivesUp()
	{
		using (Play play = ToStage(Begin(1, 3), 1, 2))
		{
			play.Run("tap MenuButtonPause", "wait 1");
			Assert.Equal(0.25f, GameObject.Find(Stage + "/BlackOut").GetComponent<Controller.Game.Stage.BlackOut>().alpha);
			string conveyor = Stage + "/AnchorMiddleCenter/stage/stage_mino_conveyor/StageMinoConveyorItem[7]";
			Transform item = GameHost.Find(conveyor).transform;
			float x = item.position.x;
			play.Run("drag " + conveyor + " " + Stage + "/King", "wait 1");
			Assert.Equal(x, item.position.x);
			Assert.NotEqual("game_mino_ng", ZennoVik.ResourceLoader.instance.lastSE);

			play.Run("key escape", "wait 1");
			Assert.False(Play.Up(Stage + "/BlackOut"));
			Assert.True(item.position.x < x);

			play.Run("tap MenuButtonPause", "wait 1", "tap MenuButtonHelp", "wait 2");
			Assert.Equal("GameKingSleep", Root.containerGameStage.king.atlasName);
			// The help's close button, as its tap calls it.
			GameObject.Find("Root/Camera/ContainerHelp/AnchorMiddleCenter/Items/Item/ItemButtonClose").GetComponent<Controller.Common.Help.ItemButtonClose>().DidSingleTap(null);
			play.Run("wait 2");
			Assert.Equal("GameKingWake", Root.containerGameStage.king.atlasName);

			play.Run("tap MenuButtonBack", "wait 6");
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/mark_02"));
			Assert.False(Play.Up(Stage));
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
			Assert.InRange(x - clip.baseClipRegion.x, 7f, 8f);
			play.Run("wait 35");
			Assert.True(Play.Up(Stage + "/AnchorMiddleCenter/stage/TimeUp/TimeUpButtonRetry"));
			Assert.True(Play.Up(Stage + "/AnchorMiddleCenter/stage/stage_mino_lines/stage_mino_line_01/StageMinoLineItem/Mino/MinoStone"));
			Assert.Equal("Stage/05_once_more", ZennoVik.ResourceLoader.instance.lastVoice);

			play.Run("tap TimeUpButtonRetry", "wait 12");
			Assert.False(Root.containerGameStage.stage.isClearOrFailure);
			Assert.Equal("进阶关卡6", GameObject.Find(Stage + "/AnchorMiddleCenter/stage/StageTitle/StageTitleLabel").GetComponent<UILabel>().text);
			play.Run("wait 35", "tap TimeUpButtonRetire", "wait 6");
			Assert.False(Play.Up(Stage));
			Assert.True(Play.Up("Root/Camera/ContainerMap/map/mark_49"));
			Assert.Equal(48, Root.clearedStageNumber);
		}
	}

	[Fact]
	public void ClearingStage43OnlineStoresTheCountFromTheAPI()
	{
		try
		{
			using (Play play = ToStage(Begin(4, 42, premium: true, online: true), 4, 43))
			{
				Clear(play);
				play.Run("wait 1");
				Assert.Equal(12346, PreviewLabs.PlayerPrefs.GetInt("countMaster", 0));
			}
		}
		finally { server.Kill(); server.Dispose(); }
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
		using (Play play = Begin(1, 1))
		{
			play.Run("wait 5", "tap Root/Camera/ContainerMain/AnchorMiddleCenter/ButtonStart", "wait 3", "tap book_01", "wait 5", "tap mark_02", "wait 3", "key escape", "wait 1");
			Assert.False(Play.Up(Stage + "/BlackOut"));
			play.Run("wait 8");
			Assert.False(Play.Up(Stage + "/AnchorMiddleCenter/stage/Progress"));
			play.Run("key escape", "wait 1");
			Assert.True(Play.Up(Stage + "/BlackOut"));
		}
	}
}
