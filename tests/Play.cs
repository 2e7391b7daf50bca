using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started through the example's host with its own save folder, driven by typed commands.
/// </summary>
public class Play : IDisposable
{
	public readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public readonly StringWriter output = new StringWriter();
	public GameHost host;
	Process server;
	public string apiURL;

	/// <summary>
	/// Starts the API stand-in on a free port of 127.0.0.1 and returns its base URL.
	/// </summary>
	public string StartServer()
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Server.dll") + " 0")
		{
			RedirectStandardOutput = true,
			UseShellExecute = false,
		};
		server = Process.Start(start);
		string first = server.StandardOutput.ReadLine();
		System.Threading.Tasks.Task.Run(() => server.StandardOutput.ReadToEnd());
		return apiURL = first.Substring(first.IndexOf("http")).TrimEnd('/');
	}

	public Play Start(string api = null)
	{
		host = new GameHost(saveFolder, api, output);
		host.Start();
		return this;
	}

	public Play Run(params string[] lines)
	{
		foreach (string line in lines) { host.Run(line); }
		return this;
	}

	/// <summary>
	/// From the title to the menu, closing the review prompt where the menu shows it.
	/// </summary>
	public Play ToMenu()
	{
		Run("wait 5", "tap Root/Camera/ContainerMain/AnchorMiddleCenter/ButtonStart", "wait 3");
		if (Up("ReviewButtonLater")) { Run("tap ReviewButtonLater", "wait 1"); }
		return this;
	}

	public static bool Up(string path) { return GameObject.Find(path) != null; }

	public void Dispose()
	{
		EngineHost.Reset();
		if (server != null) { server.Kill(); server.Dispose(); }
		BugoSDK.BugoHelper.SetPremiumAccount(false);
		if (Directory.Exists(saveFolder)) { Directory.Delete(saveFolder, true); }
	}
}
