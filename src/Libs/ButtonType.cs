using UnityEngine;

namespace Libs {
	/// <summary>
	/// ボタン操作タイプリスト
	/// </summary>
	public sealed class ButtonType {
		/// <summary>
		/// Type codes run from 0 to 11 and state codes from 100 to 103, so a type value never
		/// equals a state value. TYPE_POPUP is 0, which an int field also holds when unset.
		/// </summary>
		public const int TYPE_POPUP = 0;

		/// <summary>
		/// 操作タイプ　ON/OFF切り替え
		/// </summary>
		public const int TYPE_CHECKBOX = 1;

		/// <summary>
		/// 操作タイプ　クリック
		/// 任意操作側でVISIBLEをfalseにして以後抑止する事が多い
		/// </summary>
		public const int TYPE_ONE_CLICK = 2;

		/// <summary>
		/// 操作タイプ　連打
		/// 一定時間間隔で連続クリックサウンド
		/// </summary>
		public const int TYPE_KEEP_CLICK = 3;

		/// <summary>
		/// 操作タイプ　ラジオボタン
		/// 同一グループ内ではONは１つだけ
		/// </summary>
		public const int TYPE_RADIO = 4;

		/// <summary>
		/// 操作タイプ　プログレス
		/// </summary>
		public const int TYPE_PROGRESS = 5;

		/// <summary>
		/// 操作タイプ　横プログレス左
		/// </summary>
		public const int TYPE_PROGRESS_LEFT = 6;

		/// <summary>
		/// 操作タイプ　横プログレス右
		/// </summary>
		public const int TYPE_PROGRESS_RIGHT = 7;

		/// <summary>
		/// 操作タイプ　横プログレス上
		/// </summary>
		public const int TYPE_PROGRESS_UP = 8;

		/// <summary>
		/// 操作タイプ　横プログレス下
		/// </summary>
		public const int TYPE_PROGRESS_DOWN = 9;

		/// <summary>
		/// The list types close the type range. A new type would take 12, keeping it below the
		/// state codes.
		/// </summary>
		public const int TYPE_UPDOWN_LIST = 10;

		public const int TYPE_LEFTRIGHT_LIST = 11;

		/// <summary>
		/// 状態　非クリック中
		/// </summary>
		public const int STATE_NON_BUTTON = 100;

		/// <summary>
		/// 状態　クリック中
		/// </summary>
		public const int STATE_CLK_BUTTON = 101;

		/// <summary>
		/// 状態　長押し中
		/// </summary>
		public const int STATE_DOWN_BUTTON = 102;

		/// <summary>
		/// ON状態
		/// </summary>
		public const int STATE_CHECKED = 103;

	}
}
