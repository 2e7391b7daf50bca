using System;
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

	public static bool Up(string path) { return GameObject.Find(path) != null; }

	public void Dispose()
	{
		EngineHost.Reset();
		BugoSDK.BugoHelper.SetPremiumAccount(false);
		if (Directory.Exists(saveFolder)) { Directory.Delete(saveFolder, true); }
	}
}
