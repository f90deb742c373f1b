/*
 * Holds screen-size figures shared through a Singleton. SetInfo records ScreenX/ScreenY, and
 * SetScale then derives the scales, their inverses and the real-to-screen ratios, so ScreenXsize
 * 1080 over ScreenX 720 gives ScaleX 1.5. Zero divisors give infinity or NaN.
 */
using UnityEngine;

namespace Libs {
	public class GameInfo : Singleton<GameInfo> {
		public float ScaleX;
		public float ScaleY;
		public float ScalePx;
		public float ScalePy;
		public float ScreenXsize;
		public float ScreenYsize;
		public float ScreenX;
		public float ScreenY;
		public float RealScreenX;
		public float RealScreenY;
		public float RatioX;
		public float RatioY;

        public void SetInfo(int x, int y)
		{
			ScreenX = x;
			ScreenY = y;
		}

		public void SetScale() {
			ScaleX = ScreenXsize / ScreenX;
			ScaleY = ScreenYsize / ScreenY;
			ScalePx = ScreenX / ScreenXsize;
			ScalePy = ScreenY / ScreenYsize;
			RatioX = RealScreenX / ScreenX;
			RatioY = RealScreenY / ScreenY;
		}
	}
}
