using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The engine stand-in keeps one scene per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the program the way its users do: the replacement server on a free loopback port, and the player
/// (`mono Player.exe`) with typed commands on its standard input. Each run gets its own data folder.
/// </summary>
public sealed class App : IDisposable
{
	static readonly string BinDir = Path.GetDirectoryName(typeof(App).Assembly.Location);

	Process server;
	public readonly string Base;
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

	/// <summary>Starts the replacement server; serverEnv are its settings (e.g. SERVER_DEVICE_LOGIN).</summary>
	public App(params string[] serverEnv)
	{
		int port = FreePort();
		var info = Mono(Path.Combine(BinDir, "Server.exe"), port.ToString());
		for (int i = 0; i + 1 < serverEnv.Length; i += 2) info.EnvironmentVariables[serverEnv[i]] = serverEnv[i + 1];
		server = Process.Start(info);
		string line;
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("SERVER READY")) { }
		Assert.NotNull(line);
		new Thread(() => server.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
		new Thread(() => server.StandardError.ReadToEnd()) { IsBackground = true }.Start();
		Base = "http://127.0.0.1:" + port;
		Directory.CreateDirectory(DataDir);
	}

	/// <summary>Runs the player with these commands (one a line) and returns what it printed.</summary>
	public string Play(string commands, int timeoutSeconds = 120)
	{
		var info = Mono(Path.Combine(BinDir, "Player.exe"));
		info.EnvironmentVariables["UNITY_HTTP_BASE"] = Base;
		info.EnvironmentVariables["UNITY_PERSISTENT_DATA_PATH"] = DataDir;
		info.EnvironmentVariables["UNITY_VIDEO_SECONDS"] = "0.5";
		foreach (var e in Env) info.EnvironmentVariables[e.Key] = e.Value;
		using (var player = Process.Start(info))
		{
			var error = player.StandardError.ReadToEndAsync();
			var output = player.StandardOutput.ReadToEndAsync();
			player.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
			player.StandardInput.Close();
			if (!player.WaitForExit(timeoutSeconds * 1000)) { player.Kill(); }
			return output.Result + error.Result;
		}
	}

	/// <summary>Stops the server, so that the next request fails.</summary>
	public void StopServer()
	{
		if (!server.HasExited) { server.Kill(); server.WaitForExit(); }
	}

	public void Dispose()
	{
		StopServer();
		try { Directory.Delete(DataDir, true); } catch (IOException) { }
	}

	static ProcessStartInfo Mono(string exe, string args = "")
	{
		return new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
		{
			UseShellExecute = false,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = BinDir,
		};
	}

	static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}
}
