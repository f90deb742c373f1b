// The start: does Unity's part. Builds the top of the scene (PlayerScene), runs the player loop in real time
// (about 60 frames a second) and, between frames, runs one command typed on standard input (PlayerCommands).
// The program ends on `quit`, at the end of the input, or when the app calls Application.Quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Player {
	static int Main(string[] args) {
		PlayerScene.Build();

		// A reader thread queues the typed lines; null marks the end of the input.
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.In.ReadLine()) != null) {
				lines.Enqueue(line);
			}
			lines.Enqueue(null);
		});
		reader.IsBackground = true;
		reader.Start();

		// One frame about every 16 ms; a typed command runs in place of an idle frame (Run runs the frame).
		Stopwatch clock = Stopwatch.StartNew();
		while (true) {
			long frameStart = clock.ElapsedMilliseconds;
			string command;
			if (lines.TryDequeue(out command)) {
				if (command == null) {
					EngineLoop.SendApplicationQuit();
					break;
				}
				if (!PlayerCommands.Run(command, Console.Out)) {
					break;
				}
			} else {
				EngineLoop.RunFrame();
			}
			if (EngineLoop.QuitRequested) {
				EngineLoop.SendApplicationQuit();
				break;
			}
			int rest = 16 - (int)(clock.ElapsedMilliseconds - frameStart);
			if (rest > 0) {
				Thread.Sleep(rest);
			}
		}
		Console.Out.Flush();
		return EngineLoop.ExitCode;
	}
}
