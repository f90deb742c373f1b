// Stand-in only (not engine API): the start's handle on the player loop. One frame: Start for behaviours
// not started yet, Update, coroutines, LateUpdate, then the destroys asked for during the frame.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace UnityEngine {
	public static class EngineLoop {

		// Set by Application.Quit; the start ends its loop when it sees it.
		public static bool QuitRequested { get; internal set; }
		public static int ExitCode { get; internal set; }

		public static IEnumerable<GameObject> RootObjects { get { return Scene.roots.ToArray(); } }

		public static void RunFrame() {
			Time.BeginFrame();
			Input.BeginFrame();
			Behaviour[] all = Scene.behaviours.ToArray();
			foreach (Behaviour b in all) {
				if (!b.started && b.isActiveAndEnabled) {
					b.started = true;
					Scene.Send(b, "Start");
				}
			}
			foreach (Behaviour b in all) {
				if (b.started && b.isActiveAndEnabled) {
					Scene.Send(b, "Update");
				}
			}
			Coroutines.RunFrame();
			foreach (Behaviour b in all) {
				if (b.started && b.isActiveAndEnabled) {
					Scene.Send(b, "LateUpdate");
				}
			}
			Scene.ProcessPendingDestroys();
		}

		// Runs frames for that many seconds of real time (at least one), about 60 a second.
		public static void RunFor(float seconds) {
			Stopwatch clock = Stopwatch.StartNew();
			do {
				long frameStart = clock.ElapsedMilliseconds;
				RunFrame();
				int rest = 16 - (int)(clock.ElapsedMilliseconds - frameStart);
				if (rest > 0) {
					Thread.Sleep(rest);
				}
			} while (clock.Elapsed.TotalSeconds < seconds && !QuitRequested);
		}

		// GetKeyDown(key) is true during the next frame.
		public static void PressKey(KeyCode key) {
			Input.Press(key);
		}

		// OnApplicationQuit, then the whole scene is destroyed (OnDisable, OnDestroy), as when the player ends.
		// Web requests already sent (OnApplicationQuit's too) get up to two seconds to reach the server, as the
		// engine's network thread outlives the last frame.
		public static void SendApplicationQuit() {
			SendToAll("OnApplicationQuit", Type.EmptyTypes, null);
			Scene.DestroyAll();
			Stopwatch clock = Stopwatch.StartNew();
			while (Networking.UnityWebRequest.inFlight > 0 && clock.Elapsed.TotalSeconds < 2) {
				Thread.Sleep(10);
			}
		}

		static void SendToAll(string message, Type[] argTypes, object[] args) {
			foreach (Behaviour b in Scene.behaviours.ToArray()) {
				if (b is MonoBehaviour && !b.destroyed && b.gameObject.activeInHierarchy) {
					Scene.Send(b, message, argTypes, args);
				}
			}
		}

		// Forgets every object and all engine state (for tests); no messages are sent.
		public static void Reset() {
			Scene.Reset();
			Coroutines.Reset();
			Resources.Reset();
			PlayerPrefs.Reset();
			Application.Reset();
			Time.Reset();
			Input.Reset();
			QuitRequested = false;
			ExitCode = 0;
		}
	}
}
