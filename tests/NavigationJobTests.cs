/*
 * The tests drive a real player through `Send` commands and check its dumps through `Shows`,
 * `Hides` and `WaitFor`. Each test opens a fresh `App`, so every run starts from the same screen.
 * The two quit tests put a `Recorder` between the player and the server. They point
 * `UNITY_HTTP_BASE` at it before the player starts, then search the request bodies it kept for the
 * packets the quit sends or never sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

// Navigation, settings and exit, through the player as a user drives it (the full-screen notice is
// seen with the group login's refusal, the retry with the server job, web items with browsing). The player is
// asked for a dump until it shows what a step waits for, so a slow machine only makes it slower.
public class NavigationJobTests
{

	[Fact]
	public void SettingsPanelOpensTogglesFullScreenAndBackClosesIt()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.OnSetting");
			player.Shows("    SettingObj\n");
			player.Send("press ScreenMain.ToggleFullScreen");
			player.WaitFor("FULL SCREEN off");
			player.Send("key back");
			Assert.Contains("Title \"Animal\\nFriends\"", player.Hides("SettingObj"));
		}
	}

	[Fact]
	public void BackClosesPopupsInOrderGoesUpTheMenusAndOnHomeAsksToQuit()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Book0");
			player.Shows("Title \"Day 1 - 6 words\"");
			// Settings is opened on top of the profile popup, so the first back closes only
			// settings and the profile stays shown.
			player.Send("press ScreenMain.OnOpenProfile\npress ScreenMain.OnSetting\nkey back");
			Assert.Contains("LoginPopupObj", player.Hides("SettingObj"));
			player.Send("key back");
			Assert.Contains("Title \"Day 1 - 6 words\"", player.Hides("LoginPopupObj"));
			player.Send("key back");
			// This back leaves the book's parts but must not yet ask to quit; only the next back,
			// on home, does.
			Assert.DoesNotContain("YesNoObj", player.Hides("ListMenuItemObj"));
			player.Send("key back");
			player.Shows("YesNoTitle \"앱 종료하기\"");
			player.Send("tap NoObj");
			Assert.Contains("Title \"Animal\\nFriends\"", player.Hides("YesNoObj"));
		}
	}

	[Fact]
	public void LogoAndHomeButtonGoHome()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.PushButton Book1");
			player.Shows("Title \"Day 1 - 2 words\"");
			player.Send("press ScreenMain.PushButton home");
			Assert.Contains("Title \"Animal\\nFriends\"", player.Hides("ListMenuItemObj"));
			player.Send("press ScreenMain.OnSharedList");
			player.Shows("Panel_rcm");
			player.Send("press ActivityMain.OnHomeButton");
			Assert.Contains("Title \"Animal\\nFriends\"", player.Hides("ScreenLoginPurchase"));
		}
	}

	[Fact]
	public void QuitFromHomeEndsTheAppAndSendsExit()
	{
		using (var app = new App())
		using (var recorder = new Recorder(app.Base))
		{
			// The address is set before the player is started, so the player's requests go to the
			// recorder, which forwards them to `app.Base`.
			app.Env["UNITY_HTTP_BASE"] = recorder.Base;
			string output;
			using (var player = app.Home())
			{
				player.Send("key back");
				player.Shows("YesNoTitle \"앱 종료하기\"");
				player.Send("tap BtnYes\nwait 0.3\ndump");
				output = player.Close(20);
			}
			// Nothing ran after the quit: the last dump is the one with the question.
			Assert.True(output.LastIndexOf("앱 종료하기") > output.LastIndexOf("\nCanvas\n"));
			// `Packets` holds the request bodies the recorder saw, so the exit has to be sent as
			// an M00 packet carrying the EXIT command.
			Assert.Contains(recorder.Packets, p => p.Contains(">M00</packet>") && p.Contains("<concmd>EXIT</concmd>"));
		}
	}

	[Fact]
	public void BackOnTheIntroQuitsBeforeHomeLoads()
	{
		using (var app = new App())
		using (var recorder = new Recorder(app.Base))
		{
			app.Env["UNITY_HTTP_BASE"] = recorder.Base;
			using (var player = app.Open())
			{
				player.Shows("buttonNext [Button]");
				player.Send("key back");
				player.Close(20);
			}
			Assert.Contains(recorder.Packets, p => p.Contains("<concmd>EXIT</concmd>"));
			// M02 is the request that lists home's books, so its absence shows the quit came
			// before home loaded.
			Assert.DoesNotContain(recorder.Packets, p => p.Contains(">M02</packet>"));
		}
	}

	[Fact]
	public void BackOnTheRecommendListReturnsToHome()
	{
		using (var app = new App())
		using (var player = app.Home())
		{
			player.Send("press ScreenMain.OnSharedList");
			player.Shows("Panel_rcm");
			player.Send("key back");
			Assert.Contains("Title \"Animal\\nFriends\"", player.Hides("ScreenLoginPurchase"));
		}
	}

	// Passes the player's requests on to the server and keeps the bodies they carry.
	sealed class Recorder : IDisposable
	{
		readonly HttpListener listener = new HttpListener();
		readonly List<string> bodies = new List<string>();
		public readonly string Base;

		public Recorder(string target)
		{
			// Port 0 lets the system pick a free loopback port, and the socket is stopped right
			// away so `HttpListener` can bind the same port.
			var socket = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			socket.Start();
			Base = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port;
			socket.Stop();
			// `HttpListener` prefixes must end with a slash; this one takes every path under the
			// base.
			listener.Prefixes.Add(Base + "/");
			listener.Start();
			// A background thread does not keep the test process alive after the tests end.
			new Thread(() => Serve(target)) { IsBackground = true }.Start();
		}

		public List<string> Packets
		{
			// The copy is taken under the lock, so a caller can iterate it while `Forward` threads
			// keep adding bodies.
			get { lock (bodies) return new List<string>(bodies); }
		}

		void Serve(string target)
		{
			while (listener.IsListening)
			{
				HttpListenerContext ctx;
				// `GetContext` throws once `Dispose` closes the listener, and returning ends the
				// loop.
				try { ctx = listener.GetContext(); } catch (Exception) { return; }
				// Each request is handled on a pool thread, so a slow forward does not hold up the
				// next accept.
				ThreadPool.QueueUserWorkItem(_ => Forward(ctx, target));
			}
		}

		void Forward(HttpListenerContext ctx, string target)
		{
			// The body is recorded before forwarding, so it is kept even when the server cannot be
			// reached.
			string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
			lock (bodies) bodies.Add(body);
			// Only the base changes; the path and query go to the target as the player sent them.
			var request = (HttpWebRequest)WebRequest.Create(target + ctx.Request.Url.PathAndQuery);
			request.Method = ctx.Request.HttpMethod;
			try
			{
				// Only POST bodies are re-sent; other methods are forwarded without a body.
				if (request.Method == "POST")
				{
					request.ContentType = ctx.Request.ContentType;
					byte[] data = System.Text.Encoding.UTF8.GetBytes(body);
					using (Stream stream = request.GetRequestStream()) stream.Write(data, 0, data.Length);
				}
				using (var response = (HttpWebResponse)request.GetResponse())
				{
					ctx.Response.ContentType = response.ContentType;
					response.GetResponseStream().CopyTo(ctx.Response.OutputStream);
				}
			}
			catch (WebException)
			{
				// `GetResponse` throws `WebException` both when the server is unreachable and on
				// an error status, so every such case reaches the player as 502.
				ctx.Response.StatusCode = 502;
			}
			// Closing sends the response in both the success and 502 cases, so the player's
			// request always ends.
			ctx.Response.Close();
		}

		public void Dispose()
		{
			// Closing the listener makes `GetContext` throw, which stops the `Serve` thread.
			listener.Close();
		}
	}
}
