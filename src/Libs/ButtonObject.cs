/*
 * Sets up a UI Button whose look comes from a Libs.Sprite. SetButton adopts or copies that sprite
 * as a child, shows the chosen motion's frame, and wires up a pressed frame and a click listener.
 * DrawSprite later activates the object and shows the first frame if no frame is set yet.
 * SetButton has to run first, because DrawSprite reads pattern.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Libs {
	/// <summary>
	/// ボタンクラス
	/// </summary>
	public class ButtonObject : Button {
		public Sprite pattern = null;

		public float layer = 0;

		/// <summary>
		/// ボタン初期化
		/// </summary>
		/// <param name="s_pat">ボタングラフィック</param>
		/// <param name="s_type">操作タイプ</param>
		/// <param name="s_layer">レイヤー番号</param>
		/// <param name="s_x">x座標</param>
		/// <param name="s_y">y座標</param>
		/// <param name="s_motion">モーション番号</param>
		/// <param name="action">クリック時の処理</param>
		public void SetButton(Sprite s_pat, int s_type, int s_layer, float s_x, float s_y, int s_motion, UnityAction action = null) {
			// A null sprite leaves every field as it was, including any earlier pattern and
			// listeners.
			if (s_pat == null) {
				return;
			}

			layer = s_layer;
			// スプライト登録
			pattern = (s_pat.GetComponent<Button> () == null && s_pat.transform.parent == null) ? Util.CopyComponent<Sprite> (s_pat) : s_pat;
			pattern.transform.SetParent (transform);

			// Each motion uses two frames: frame s_motion*2 is the normal look and s_motion*2+1
			// the pressed look, so motion 1 shows frame 2 and presses to frame 3.
			pattern.SetImage (s_x, s_y, s_motion * 2);

			targetGraphic = pattern;

			var motionSprite = pattern.AddImage (s_motion * 2 + 1);
			// With no pressed frame loaded, the button keeps its look while held; otherwise Unity
			// swaps to that frame.
			if (motionSprite == null) {
				transition = Transition.None;
			} else {
				transition = Transition.SpriteSwap;
				var spriteState = new SpriteState();
				spriteState.pressedSprite = motionSprite;
				this.spriteState = spriteState;
			}

			if (action != null) {
				this.onClick.AddListener(action);
			}
		}

		/// <summary>
		/// グラフィックの表示
		/// </summary>
		/// <param name="layernum">指定レイヤー番号</param>
		public void DrawSprite (int layernum)
		{
			if (!gameObject.activeSelf) {
				gameObject.SetActive (true);
			}

			if (pattern.sprite == null) {
				pattern.PutImage ();
			}

			return;
		}
	}
}
