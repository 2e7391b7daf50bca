using System;
using System.IO;

/// <summary>
/// Starts the game with the settings from the command line or the environment, then runs one
/// typed command a line from standard input until the game quits or the input ends; a command
/// that can't be carried out prints why and the next line is read.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string save = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		string api = Environment.GetEnvironmentVariable("GAME_API_URL");
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "--save") { save = args[i + 1]; }
			if (args[i] == "--api") { api = args[i + 1]; }
		}
		if (string.IsNullOrEmpty(save)) { save = Path.Combine(AppContext.BaseDirectory, "save"); }

		GameHost host = new GameHost(save, api, Console.Out);
		host.Start();
		string line;
		while (!host.quit && (line = Console.ReadLine()) != null)
		{
			try { host.Run(line); }
			catch (ArgumentException e) { Console.WriteLine(e.Message); }
		}
		return 0;
	}
}
