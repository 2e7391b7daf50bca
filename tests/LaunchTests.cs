/*
 * Two tests launch the game: one goes through Play and checks the title screen, its music and its
 * voice once the splash is gone, and that Escape asks to quit; the other pipes a script into
 * Program.Main through a swapped console and reads the printed replies.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	const string Title = "Root/Camera/ContainerMain";

	[Fact]
	public void LaunchShowsTheTitleAfterTheSplashAndEscapeQuits()
	{
		using (Play play = new Play().Start())
		{
			play.Run("wait 5");
			Assert.True(Play.Up(Title + "/AnchorMiddleCenter/ButtonStart"));
			Assert.True(Play.Up(Title + "/AnchorTopLeft/ButtonHelp"));
			Assert.False(Play.Up("Root/Camera/ContainerSplash"));
			Assert.Equal("top", ZennoVik.ResourceLoader.instance.currentBGM);
			Assert.Equal("Top/title", ZennoVik.ResourceLoader.instance.lastVoice);
			play.Run("key escape");
			Assert.True(play.host.quit);
		}
	}

	[Fact]
	public void TheExamplePrintsWhyACommandCantBeCarriedOutAndReadsOn()
	{
		string save = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		TextReader input = Console.In;
		TextWriter output = Console.Out;
		StringWriter printed = new StringWriter();
		try
		{
			// The bad tap and the bare wait must each print a reason while the script goes on, and
			// exactly one of the two shows may list ButtonStart.
			Console.SetIn(new StringReader("wait 5\ntap NoSuchThing\nwait\nshow\nkey escape\nshow\n"));
			Console.SetOut(printed);
			Program.Main(new[] { "--save", save });
			Assert.True(EngineHost.quitRequested);
		}
		finally
		{
			Console.SetIn(input);
			Console.SetOut(output);
			EngineHost.Reset();
			Directory.Delete(save, true);
		}
		string[] lines = printed.ToString().Split(Environment.NewLine);
		Assert.Contains("no active object NoSuchThing", lines);
		Assert.Contains("wait needs a number of seconds", lines);
		Assert.Single(lines, line => line.StartsWith(Title + "/AnchorMiddleCenter/ButtonStart "));
	}
}
