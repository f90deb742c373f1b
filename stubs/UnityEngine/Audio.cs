// Stand-in for the engine's audio: AudioClip, AudioSource, AudioType and Microphone. There is no sound
// device: a source "plays" for its clip's length in real time, and the microphone records a silent clip.
using System.Diagnostics;

namespace UnityEngine {
	public enum AudioType {
		UNKNOWN = 0,
		MPEG = 13
	}

	public class AudioClip : Object {
		public AudioClip() {
		}

		public AudioClip(string name, float lengthSeconds) {
			this.name = name;
			length = lengthSeconds;
		}

		// Seconds.
		public float length { get; private set; }
	}

	public class AudioSource : Behaviour {
		bool playing;
		float played;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool ignoreListenerVolume { get; set; }

		public bool isPlaying { get { return playing; } }

		// Starts the clip from its beginning; without a clip nothing plays.
		public void Play() {
			played = 0;
			playing = clip != null;
		}

		public void Stop() {
			playing = false;
			played = 0;
		}

		public void Pause() {
			playing = false;
		}

		void Update() {
			if (!playing) {
				return;
			}
			if (clip == null) {
				Stop();
				return;
			}
			played += Time.deltaTime;
			if (played >= clip.length) {
				if (loop) {
					played = 0;
				} else {
					Stop();
				}
			}
		}

		// As in the engine, a disabled source stops playing.
		void OnDisable() {
			Stop();
		}
	}

	public static class Microphone {
		const string Device = "Stand-in microphone";

		static Stopwatch recording;
		static bool looping;
		static int seconds;
		static int frequency;

		public static string[] devices { get { return new string[] { Device }; } }

		// Records in real time into a silent clip of lengthSec seconds named "Microphone", as the engine names it.
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency) {
			recording = Stopwatch.StartNew();
			looping = loop;
			seconds = lengthSec;
			Microphone.frequency = frequency;
			return new AudioClip("Microphone", lengthSec);
		}

		public static void End(string deviceName) {
			recording = null;
		}

		// A clip that is not looped stops recording when it is full.
		public static bool IsRecording(string deviceName) {
			return recording != null && (looping || recording.Elapsed.TotalSeconds < seconds);
		}

		// The sample the recording has reached within the clip; 0 when not recording.
		public static int GetPosition(string deviceName) {
			if (!IsRecording(deviceName)) {
				return 0;
			}
			long samples = (long)(recording.Elapsed.TotalSeconds * frequency);
			return (int)(samples % ((long)seconds * frequency));
		}

		// Both 0: the device takes any frequency.
		public static void GetDeviceCaps(string deviceName, out int minFreq, out int maxFreq) {
			minFreq = 0;
			maxFreq = 0;
		}
	}
}
