// Stand-in for the engine's VideoPlayer. No picture is decoded: Prepare finishes one frame later, and a play
// runs in real time for UNITY_VIDEO_SECONDS seconds (2 when unset), then loopPointReached fires.
using System;
using System.Globalization;

namespace UnityEngine.Video {
	public class VideoPlayer : Behaviour {
		const float FrameRate = 30;

		public delegate void EventHandler(VideoPlayer source);

		public event EventHandler loopPointReached;

		string source;
		bool preparing;
		bool playing;
		float played;

		// A new url drops the earlier preparation.
		public string url {
			get { return source; }
			set {
				if (value != source) {
					Stop();
				}
				source = value;
			}
		}
		public bool isPrepared { get; private set; }
		public bool isPlaying { get { return playing; } }

		public long frame {
			get { return (long)(played * FrameRate); }
			set { played = value / FrameRate; }
		}

		public void Prepare() {
			if (!isPrepared) {
				preparing = true;
			}
		}

		public void Play() {
			Prepare();
			playing = true;
		}

		public void Pause() {
			playing = false;
		}

		public void Stop() {
			playing = false;
			preparing = false;
			isPrepared = false;
			played = 0;
		}

		static float Length() {
			float seconds;
			string setting = Environment.GetEnvironmentVariable("UNITY_VIDEO_SECONDS");
			return float.TryParse(setting, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 2;
		}

		void Update() {
			if (preparing) {
				preparing = false;
				isPrepared = true;
				return;
			}
			if (!playing || !isPrepared) {
				return;
			}
			played += Time.deltaTime;
			if (played >= Length()) {
				playing = false;
				played = 0;
				loopPointReached?.Invoke(this);
			}
		}
	}
}
