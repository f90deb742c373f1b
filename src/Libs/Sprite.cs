/*
 * Extends the UI Image to hold a list of Unity sprite frames and show one of them. LoadSprite or
 * LoadBitmap fills the list from Resources. PutImage or SetImage then picks a frame, resizes the
 * image to it and positions the rect through Util.CalcX and Util.CalcY. The first call that picks
 * a frame fixes the frame index, and later calls do not change it. AddImage reads other frames,
 * such as the pressed frame buttons use.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Libs  {
	public class Sprite : UnityEngine.UI.Image
	{
		/// <summary>
		/// ロードされたスプライトの枚数
		/// </summary>
		public int Total
		{
			get { return sprites.Count; }
		}

		private List<global::UnityEngine.Sprite> sprites = new List<global::UnityEngine.Sprite>();
		/// <summary>
		/// -1 means no frame has been chosen; the first setImage call with a non-negative motion
		/// fixes it.
		/// </summary>
		private int motion = -1;

		/// <summary>
		/// 指定パスのスプライトを全て読み込む
		/// </summary>
		/// <param name="sprite_name">指定されたスプライト名</param>
		/// <returns>常に真</returns>
		public bool LoadSprite(string sprite_name)
		{
			var namePath = GetNameAndPath(sprite_name);
			// Loads every sprite found at the path, such as all slices of a sliced texture, and
			// replaces any earlier frames; true is returned even when nothing loads.
			sprites = new List<global::UnityEngine.Sprite>(Resources.LoadAll<global::UnityEngine.Sprite>(namePath.Value));

			return true;
		}

		/// <summary>
		/// Splits a resource path into a name (Key) and a path without extension (Value); callers
		/// here use only Value. "ui/btn.png" gives name "btn" and path "ui/btn", and "btn.png"
		/// gives "btn" for both.
		/// </summary>
		private KeyValuePair<string, string> GetNameAndPath(string fullPath)
		{
			int indexSlash = fullPath.IndexOf('/');
			int indexDot = fullPath.LastIndexOf('.');

			string name = string.Empty;
			string path = string.Empty;
			if (indexSlash == -1)
			{
				if (indexDot == -1)
				{
					name = path = fullPath;
				}
				else
				{
					name = path = fullPath.Substring(0, indexDot);
				}
			}
			else if (indexDot == -1)
			{
				name = fullPath.Substring(indexSlash, fullPath.Length - indexSlash);
				path = fullPath;
			}
			else if (indexSlash < indexDot)
			{
				name = fullPath.Substring(indexSlash + 1, indexDot - indexSlash - 1);
				path = fullPath.Substring(0, indexDot);
			}
			else
			{
				name = path = fullPath;
			}

			return new KeyValuePair<string, string>(name, path);
		}

		/// <summary>
		/// ビットマップイメージをロードする
		/// </summary>
		/// <param name="png_file">指定されたファイル名</param>
		public void LoadBitmap(string png_file)
		{
			var namePath = GetNameAndPath(png_file);
			// The list holds exactly one entry; when Resources.Load finds nothing that entry is
			// null, and Total is still 1.
			sprites = new List<global::UnityEngine.Sprite>() { Resources.Load<global::UnityEngine.Sprite>(namePath.Value) };
		}

		/// <summary>
		/// 画像の表示
        /// x, yを0～1で指定すると、Screen幅との占有率として判定する
		/// </summary>
		/// <param name="x">x座標（左端）</param>
		/// <param name="y">y座標（上端）</param>
		public void PutImage(float x, float y)
		{
			if (!this.gameObject.activeSelf)
			{
				this.gameObject.SetActive(true);
			}

			// Positioning happens only on the call that picks the first frame; once motion is set,
			// later calls just re-activate the object.
			if (motion < 0) {
				setImage(0);

				// 0 < x < 1 の場合はScreen幅の占有率として判定する
				float absX = Mathf.Abs(x);
				// A value strictly between 0 and 1 is read as a fraction of GameInfo's ScreenX,
				// centred on that point: with ScreenX 800 and width 100, x = 0.5 becomes 400 - 50
				// = 350. The values 0 and 1 stay as pixel values.
				if (absX > 0 && absX < 1) {
					x = (Singleton<GameInfo>.Instance.ScreenX * x) - this.rectTransform.sizeDelta.x / 2;
				}
				float absY = Mathf.Abs(y);
				if (absY > 0 && absY < 1) {
					y = (Singleton<GameInfo>.Instance.ScreenY * y) - this.rectTransform.sizeDelta.y / 2;
				}

				this.rectTransform.position = new Vector2(Util.CalcX(this.rectTransform, x), Util.CalcY(this.rectTransform, y));
			}
		}

		/// <summary>
		/// 画像の表示
		/// </summary>
		public void PutImage()
		{
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}

			if (motion < 0) {
				setImage(0);
			}

		}

		private void setImage(int motion = 0)
		{
			if (this.motion < 0 && motion >= 0) {
				this.motion = motion;
			}

			// An index past the loaded frames leaves the current sprite in place, and
			// SetNativeSize resizes to whatever sprite the Image already shows.
			if (sprites.Count > this.motion)
			{
				this.sprite = sprites[this.motion];
			}

			this.SetNativeSize();
		}

		/// <summary>
		/// 指定モーションの画像を指定位置に表示する
		/// </summary>
		/// <param name="x">x座標（左端）</param>
		/// <param name="y">y座標（上端）</param>
		/// <param name="motion">モーション番号</param>
		public void SetImage(float x, float y, int motion = 0)
		{
			// The frame is chosen only if none has been yet, but the position is applied on every
			// call.
			setImage(motion);
			SetXY(x, y);
		}

		/// <summary>
		/// 画像の表示位置を設定する
		/// </summary>
		/// <param name="x">x座標（左端）</param>
		/// <param name="y">y座標（上端）</param>
		public void SetXY(float x, float y)
		{
			this.rectTransform.position = new Vector2(Util.CalcX(this.rectTransform, x), Util.CalcY(this.rectTransform, y));
		}

		/// <summary>
		/// 指定番号のスプライトを取得する　押下時の画像などに使用
		/// </summary>
		public global::UnityEngine.Sprite AddImage(int index = 1)
		{
			// Returns null for an index past the loaded frames; ButtonObject treats null as having
			// no pressed frame.
			if (sprites.Count > index)
			{
				return sprites[index];
			}

			return null;
		}
	}
}
