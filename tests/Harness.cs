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
	static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(App).Assembly.CodeBase).LocalPath);

	/// <summary>The repository's Resources folder, wherever the build put the test binaries.</summary>
	public static readonly string ResourcesDir = Path.GetFullPath(Path.Combine(SourceDir(), "..", "Resources"));

	static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		return Path.GetDirectoryName(file);
	}

	Process server;
	public readonly string Base;
	public readonly string DataDir = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
	public readonly Dictionary<string, string> Env = new Dictionary<string, string>();

	readonly int port = FreePort();
	readonly string[] serverEnv;

	/// <summary>Starts the replacement server; serverEnv are its settings (e.g. SERVER_DEVICE_LOGIN).</summary>
	public App(params string[] serverEnv)
	{
		this.serverEnv = serverEnv;
		Base = "http://127.0.0.1:" + port;
		Directory.CreateDirectory(DataDir);
		StartServer();
	}

	/// <summary>Starts the server (again) on the same port.</summary>
	public void StartServer()
	{
		var info = Mono(Path.Combine(BinDir, "Server.exe"), port.ToString());
		for (int i = 0; i + 1 < serverEnv.Length; i += 2) info.EnvironmentVariables[serverEnv[i]] = serverEnv[i + 1];
		server = Process.Start(info);
		string line;
		while ((line = server.StandardOutput.ReadLine()) != null && !line.StartsWith("SERVER READY")) { }
		if (line == null) throw new Xunit.Sdk.XunitException("the server did not start: " + server.StandardError.ReadToEnd());
		var started = server;
		new Thread(() => started.StandardOutput.ReadToEnd()) { IsBackground = true }.Start();
		new Thread(() => started.StandardError.ReadToEnd()) { IsBackground = true }.Start();
	}

	/// <summary>Runs the player with these commands (one a line), then quit; returns what it printed.</summary>
	public string Play(string commands, int timeoutSeconds = 120)
	{
		using (var player = Open())
		{
			player.Send(commands + "\nquit");
			return player.Close(timeoutSeconds);
		}
	}

	/// <summary>Starts the player and leaves it running for commands sent one by one.</summary>
	public Session Open()
	{
		var info = Mono(Path.Combine(BinDir, "Player.exe"));
		info.EnvironmentVariables["UNITY_HTTP_BASE"] = Base;
		info.EnvironmentVariables["UNITY_RESOURCES"] = ResourcesDir;
		info.EnvironmentVariables["UNITY_PERSISTENT_DATA_PATH"] = DataDir;
		info.EnvironmentVariables["UNITY_VIDEO_SECONDS"] = "0.5";
		foreach (var e in Env) info.EnvironmentVariables[e.Key] = e.Value;
		return new Session(Process.Start(info));
	}

	/// <summary>Past the intro to home with that book, once the refresh after the first load is answered.</summary>
	public Session Home(string book = "Animal\\nFriends")
	{
		Session player = Open();
		player.Shows("buttonNext [Button]");
		player.Send("tap buttonNext");
		player.Shows("Title \"" + book + "\"");
		player.Send("wait 0.3");
		player.Shows("Title \"" + book + "\"");
		return player;
	}

	/// <summary>Home, logged in with the group login form (whatever login the last run saved).</summary>
	public Session LogIn(string id, string password, string nick)
	{
		Session player = Open();
		player.Shows("buttonNext [Button]");
		player.Send("tap buttonNext");
		player.Shows("  ScreenMain\n");
		player.Send("press ScreenMain.OnOpenProfile\npress ScreenMain.OnGroupLogin\ntype GroupID " + id + "\ntype GroupPW " + password
			+ "\npress ScreenMain.OnGroupLoginput");
		player.Shows("Profile \"" + nick + "\"");
		return player;
	}

	public sealed class Session : IDisposable
	{
		readonly Process process;
		readonly System.Text.StringBuilder output = new System.Text.StringBuilder();
		int mark;

		public Session(Process process)
		{
			this.process = process;
			new Thread(() => Collect(process.StandardOutput)) { IsBackground = true }.Start();
			new Thread(() => Collect(process.StandardError)) { IsBackground = true }.Start();
		}

		void Collect(StreamReader reader)
		{
			string line;
			while ((line = reader.ReadLine()) != null) { lock (output) output.AppendLine(line); }
		}

		public void Send(string commands)
		{
			process.StandardInput.Write(commands.Replace("\r", "") + "\n");
			process.StandardInput.Flush();
		}

		/// <summary>Waits until the output printed since the last wait holds the text; returns that output.</summary>
		public string WaitFor(string text, int timeoutSeconds = 30)
		{
			var clock = Stopwatch.StartNew();
			while (true)
			{
				string since;
				lock (output) since = output.ToString().Substring(mark);
				int at = since.IndexOf(text, StringComparison.Ordinal);
				if (at >= 0) { mark += at + text.Length; return since; }
				if (clock.Elapsed.TotalSeconds > timeoutSeconds) throw new Xunit.Sdk.XunitException("no \"" + text + "\" in:\n" + since);
				Thread.Sleep(50);
			}
		}

		/// <summary>Dumps until one shows what is looked for (the server answers in its own time); returns that dump.</summary>
		public string Until(Func<string, bool> shows, string what)
		{
			var clock = Stopwatch.StartNew();
			while (true)
			{
				Send("wait 0.1\ndump");
				string dump = WaitFor("nextbutton\n");
				if (shows(dump)) return dump;
				if (clock.Elapsed.TotalSeconds > 40) throw new Xunit.Sdk.XunitException("no dump " + what + ":\n" + dump);
			}
		}

		public string Shows(string text)
		{
			return Until(d => d.Contains(text), "with " + text);
		}

		public string Hides(string text)
		{
			return Until(d => !d.Contains(text), "without " + text);
		}

		/// <summary>Ends the input and waits for the program to end; returns everything it printed.</summary>
		public string Close(int timeoutSeconds = 60)
		{
			try { process.StandardInput.Close(); } catch (IOException) { }
			if (!process.WaitForExit(timeoutSeconds * 1000)) process.Kill();
			process.WaitForExit();
			lock (output) return output.ToString();
		}

		public void Dispose()
		{
			if (!process.HasExited) { Close(); }
			process.Dispose();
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
