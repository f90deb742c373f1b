using System;
using System.IO;
using UnityEngine;
using Xunit;

// The start, in-process through the player's own scene building and loop: the intro, its next
// button, the home screen, and the quit question on back. No server runs: the failed request at start-up
// must offer the reconnect dialog instead of crashing. Then a dialog that an answer opens.
public class StartTests : IDisposable
{
	readonly string data = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));

	public StartTests()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", "http://127.0.0.1:9");
		Environment.SetEnvironmentVariable("UNITY_RESOURCES", App.ResourcesDir);
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		Environment.SetEnvironmentVariable("UNITY_HTTP_BASE", null);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
	}

	static string Run(params string[] lines)
	{
		var output = new StringWriter();
		foreach (string line in lines)
		{
			PlayerCommands.Run(line, output);
		}
		return output.ToString();
	}

	[Fact]
	public void IntroThenHomeThenBackAsksToQuit()
	{
		PlayerScene.Build();
		string intro = Run("dump");
		Assert.Contains("  intro", intro);
		Assert.DoesNotContain("buttonNext", intro);

		string later = Run("wait 0.6", "dump");
		Assert.Contains("buttonNext [Button]", later);
		Assert.Contains("YesButtonText \"재시도\"", Run("wait 1", "dump"));

		string home = Run("tap buttonNext", "wait 0.5", "dump");
		Assert.Contains("ScreenMain", home);
		Assert.DoesNotContain("ScreenIntro", home);

		string asked = Run("key back", "wait 0.2", "dump");
		Assert.Contains("앱을 종료하시겠습니까?", asked);
		Run("tap BtnYes", "wait 0.1");
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void ADialogThatAnAnswerOpensStaysShown()
	{
		PlayerScene.Build();
		Assert.Contains("YesButtonText \"재시도\"", Run("wait 1", "dump"));
		Dialog dialog = Scenegleton<Dialog>.Instance;
		dialog.YesNo("first", "one", "yes", "no", () => dialog.Accept("after yes", "OK", null));
		Assert.Contains("YesNoContent \"after yes\"", Run("tap BtnYes", "wait 0.1", "dump"));
		dialog.YesNo("first", "one", "yes", "no", null, () => dialog.YesNo("second", "after no", "yes", "no"));
		Assert.Contains("YesNoContent \"after no\"", Run("tap NoObj", "wait 0.1", "dump"));
	}
}
