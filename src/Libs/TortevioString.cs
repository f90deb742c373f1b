/*
 * Turns text that marks emphasis with ^ into a list of TortevioFont runs, each colored normal or
 * strong and placed at an x offset. setString hands the text to split, which takes the parts from
 * StrongPartList in order and passes each part to splitAdd_old. splitAdd_old measures the part
 * with the scene's StringWidthProviderObject and, if it is wider than lineWidth, breaks it at
 * spaces into runs built from makeStringPart tokens. The results are kept in bfont_list, and the
 * summed x becomes width. Set fontsize, lineWidth and the colors before setString, because the
 * split reads them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Libs;
using UnityEngine;

namespace Libs {
	/// <summary>
	/// 各色対応文字列クラス 
	/// </summary>
	public class TortevioString {

		/// <summary>
		/// 文字色（通常）
		/// </summary>
		private Color normal_color;

		/// <summary>
		/// 文字色（強調）
		/// </summary>
		private Color strong_color;

		/// <summary>
		/// 表示する文字列
		/// </summary>
		private string str;

		/// <summary>
		/// 表示フォントサイズ（規定単位）
		/// </summary>
		private int fontsize;

		/// <summary>
		/// 表示した結果の文字列幅
		/// </summary>
		private int width;

		/// <summary>
		/// Holds the runs from the last setString; null until setString is first called.
		/// </summary>
		private List<TortevioFont> bfont_list;

		public int getWidth()
		{
			return width;
		}

		/// <summary>
		/// 文字色（強調）開始・終了文字
		/// </summary>
		public const string STRONG = "^";

		/// <summary>
		/// 文字スペース
		/// </summary>
		public const string BLANK = " ";

		/// <summary>
		/// １行最大長（px）（規定値）
		/// </summary>
		public const int BAYABAFONT_MAX_WIDTH = 1000;

		/// <summary>
		/// １行最大長（px）
		/// </summary>
		private int lineWidth = BAYABAFONT_MAX_WIDTH;

		/// <summary>
		/// １行ギャップ
		/// </summary>
		private float lineGap = 1.5f;

		/// <summary>
		/// 横配置
		/// </summary>
		private Halign halign = Halign.LEFT;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fontsize">規定単位</param>
		/// <param name="normal_color">通常文字色</param>
		/// <param name="strong_color">強調文字色</param>
		public TortevioString(int fontsize, string normal_color, string strong_color) : this(fontsize, JColor.get(normal_color, JColor.WHITE), JColor.get(strong_color, JColor.WHITE))
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fontsize">規定単位</param>
		/// <param name="normal_color">通常文字色</param>
		/// <param name="strong_color">強調文字色</param>
		public TortevioString(int fontsize, Color normal_color, Color strong_color)
		{
			this.fontsize = fontsize;
			this.normal_color = normal_color;
			this.strong_color = strong_color;
		}

		/// <summary>
		/// １行最大長（px）をセット
		/// </summary>
		public void setLineWidth(int lineWidth)
		{
			// The width is capped at 1000 before the absolute value is taken: 1200 becomes 1000,
			// -300 becomes 300, and -2000 becomes 2000.
			this.lineWidth = Math.Abs(Math.Min(BAYABAFONT_MAX_WIDTH, lineWidth));
		}

		/// <summary>
		///  １行ギャップをセット
		/// </summary>
		public void setLineGap(float lineGap)
		{
			this.lineGap = lineGap;
		}

		/// <summary>
		/// 横配置
		/// </summary>
		public void setHalign(Halign halign)
		{
			this.halign = halign;
		}

		/// <summary>
		/// 通常文字色を取得する
		/// </summary>
		public Color getNormalColor()
		{
			return normal_color;
		}

		/// <summary>
		/// 強調文字色を取得する
		/// </summary>
		public Color getStrongColor()
		{
			return strong_color;
		}

		/// <summary>
		/// 強調文字色と通常文字色を組み合わせた文字列を取得する
		/// 全角１文字（"あ"）は半角２文字（"aa"）として扱う
		/// </summary>
		/// <param name="str">文字列</param>
		public List<TortevioFont> setString(string str)
		{
			// Replaces any earlier split; a null string gives an empty list and leaves width as it
			// was.
			this.str = str;
			// 単語毎に分割して保持
			bfont_list = split(str);

			return bfont_list;
		}

		/// <summary>
		/// 生成された単語リストを取得する
		/// </summary>
		/// <returns></returns>
		public List<TortevioFont> getList()
		{
			return bfont_list;
		}

		/// <summary>
		/// デバッグ用文字列
		/// </summary>
		/// <param name="header"></param>
		/// <returns></returns>
		public string toDebugLine(string header)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			if (getList() != null)
			{
				foreach (var bfont in getList())
				{
					// Runs are numbered from 1 and tagged when their color equals the strong
					// color; if both colors are the same, every run is tagged.
					sb.Append(new StringBuilder(header)
						.Append("[").Append(++i)
						.Append("] = [").Append(bfont.getString())
						.Append("]")
						.Append(bfont.getJColor().Equals(this.strong_color) ? " [strong_color]" : "")
						.Append(Environment.NewLine).ToString() // 改行
						);
				}
			}

			return sb.ToString();
		}


		/// <summary>
		/// 強調文字色と通常文字色を組み合わせた文字列を分割し、TortevioFontで単語毎に保持する 
		/// </summary>
		private List<TortevioFont> split(string str)
		{
			List<TortevioFont> list = new List<TortevioFont>(0);
			if (str == null) return list;

			// Each part supplies its text and an IsInStrong flag that picks its color.
			StrongPartList splitList = new StrongPartList(str);

			// 存在する単語を x 方向に追加する
			int x = 0;
			int y = 0;
			int tmpW;							// 実際の幅
			List<StrongPart> sList = splitList.getList();

			foreach (var strongPart in sList)
			{
				// x advances by each part's full one-line width even when splitAdd_old wrapped it,
				// so width ends as the sum of all parts' unwrapped widths.
				tmpW = splitAdd_old(list, strongPart.getString(), strongPart.IsInStrong() ? this.strong_color : this.normal_color, x, y);
				x += tmpW;
			}

			// 全部で幅
			width = x;

			return list;
		}

		private List<TortevioFont> split_old(string str)
		{
			// Walks the raw string itself: each ^ toggles emphasis, the text before it goes to
			// splitAdd_old in the current color, and empty pieces such as those between adjacent
			// ^^ are skipped. "a^b^c" gives a normal, b strong, c normal.
			List<TortevioFont> list = new List<TortevioFont>(5);   // 要素数

			if (str == null)
			{
				return list;
			}

			int beginIndex = 0;
			bool isInStrong = false;

			int x = 0;
			int y = 0;

		    while(true)
			{
				int endIndex = str.IndexOf(STRONG, beginIndex);

				// 次の Strong 文字が存在しない場合は後半部分のみの処理となるので、ループを抜ける
				if (endIndex < 0)
				{
					string substr = str.Substring(beginIndex); // 後半部分
					if ((substr != null) && !string.IsNullOrEmpty(substr))
					{
						x += splitAdd_old(list, substr, isInStrong ? this.strong_color : this.normal_color, x, y);
					}
					break;
				}
				else
				{
					string substr = str.Substring(beginIndex, endIndex - beginIndex); // 前半部分（Strong記号は含まない）
					if ((substr != null) && !string.IsNullOrEmpty(substr))
					{
						int addX = splitAdd_old(list, substr, isInStrong ? this.strong_color : this.normal_color, x, y);
						x += addX;
					}
					// 前半部分を処理し終えたので、Strong状態を反転させる
					isInStrong = !isInStrong;
					// 次回、後半部分処理の開始はEndIndexから後半部分の開始位置（Strong文字の次の文字）
					beginIndex = endIndex + STRONG.Length;
				}
			}

			width = x;

		    return list;
		}

		/// <summary>
		/// Wraps like splitAdd_old, but the running line width lives in a WidthBox from the caller.
		/// It returns a new WidthBox with the measured width and the width left on the last line,
		/// which is 0 when the text fits whole.
		/// </summary>
		private WidthBox splitAdd_new(List<TortevioFont> bfont_list, string substr, Color jcolor, int x, int y, WidthBox widthBox)
		{
			// １行の長さが最大長に収まる場合はマルっとBayabaFontForStringを生成して終了
			int width = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(substr, fontsize);
			// When the whole piece fits, it becomes one run at x and the caller's box is not
			// touched.
			if (width <= lineWidth)
			{
				bfont_list.Add(new TortevioFont(substr, jcolor, x, y));
				return new WidthBox(width, 0); // 前の箱に入り切らない分        
			}

			// 文字列の最小単位を取得する（半角スペースTOKENでの分割後、Strong TOKENでの分割）

			// １行の最大長に収まる分だけ、単語単位で文字列を結合しBayabaFontForStringを生成する
			List<StringToken> tmpList = makeStringPart(substr, fontsize);
			List<StringToken> strList = new List<StringToken>();

			for (int i = 0; i < tmpList.Count; i++)
			{
				StringToken strToken = tmpList[i];
				bool isAdded = false;
				// sizeW tests the word without its trailing space against the limit; sizeN
				// includes the space.
				int sizeW = widthBox.getAddedWidth() + strToken.getWidth();
				int sizeN = widthBox.getAddedWidth() + strToken.getWidthNext();
				if (sizeW > lineWidth)
				{
					// 最初から最大長以上なら、いきなり登録して改行
					if (strList.Count == 0)
					{
						strList.Add(strToken);
						isAdded = true; // こちらで処理済みなので戻しとく
						bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
						x += sizeN;
					}
					else
					{
						// 追加前に最大長以上だったら改行する
						bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
						x += widthBox.getAddedWidth();
					}

					// 書き終わったので単語リストをクリア
					widthBox.setAddedWidth(0);
					strList.Clear();
				}
				if (!isAdded)
				{
					// 書き込み済みじゃなかったら次行に回す
					strList.Add(strToken);
				}
				// write to box
				widthBox.setAddedWidth(widthBox.getAddedWidth() + strToken.getWidthNext());
			}
			if ((strList.Count > 0))
			{
				bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
			}

			return new WidthBox(width, widthBox.getAddedWidth());
		}

		/// <summary>
		/// Adds one colored piece to bfont_list as one or more runs and returns the piece's
		/// one-line measured width, however it was wrapped.
		/// </summary>
		private int splitAdd_old(List<TortevioFont> bfont_list, string substr, Color jcolor, int x, int y)
		{
			// １行の長さが最大長に収まる場合はマルっとBayabaFontForStringを生成して終了
			int width = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(substr, fontsize);
			if (width <= lineWidth)
			{
				bfont_list.Add(new TortevioFont(substr, jcolor, x, y));
				return width;
			}

			// 文字列の最小単位を取得する（半角スペースTOKENでの分割後、Strong TOKENでの分割）

			// １行の最大長に収まる分だけ、単語単位で文字列を結合しBayabaFontForStringを生成する
			int addedWidth = 0;

			// Wraps greedily. With lineWidth 100, word widths 40 and a space of 10, the first two
			// words give a run at x with addedWidth 100. The third word tests 140 > 100, so that
			// run is written, x grows by 100, and the third word starts a new run. y is never
			// changed, so wrapped runs go further along x rather than onto a new row.
			List<StringToken> tmpList = makeStringPart(substr, fontsize);
			List<StringToken> strList = new List<StringToken>();

			for (int i = 0; i < tmpList.Count; i++)
			{
				StringToken strToken = tmpList[i];
				bool isAdded = false;
				int sizeW = addedWidth + strToken.getWidth();
				int sizeN = addedWidth + strToken.getWidthNext();
				if (sizeW > lineWidth)
				{
					// 最初から最大長以上なら、いきなり登録して改行
					if (strList.Count == 0)
					{
						strList.Add(strToken);
						isAdded = true; // こちらで処理済みなので戻しとく
						bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
						x += sizeN;
					}
					else
				    {
						// 追加前に最大長以上だったら改行する
						bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
						// x moves by the finished run's width, including the trailing space after
						// its last word.
						x += addedWidth;
					}

					// The next line starts empty. The current token is then counted into it below,
					// unless it was written alone above.
					addedWidth = 0;
					// 書き終わったので単語リストをクリア
					strList.Clear();
				}
				// A word written alone above is not carried into the next line, so that line
				// starts at width 0.
				if (!isAdded) {
					// 書き込み済みじゃなかったら次行に回す
					strList.Add(strToken);
				}
				// write to box
				if (!isAdded) addedWidth += strToken.getWidthNext();
			}
			// Writes the words still collected as the final run.
			if ((strList.Count > 0))
			{
				bfont_list.Add(TortevioFont.makeInstance(strList, jcolor, x, y));
			}

			return width;
		}

		/// <summary>
		/// 半角スペース単位で文字列を分割し、それぞれの文字列単位でサイズを求める
		/// </summary>
		private List<StringToken> makeStringPart(string str, int fontsize)
		{
			List<StringToken> list = new List<StringToken>();

			int beginIndex = 0;
			int tokenLen = 0;

        	// A space is measured once and added to every word's width to give widthNext, the last
        	// word's included; an empty string yields an empty list.
        	int spaceW = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(BLANK, fontsize);
            while(true)
			{
				int endIndex = str.IndexOf(BLANK,beginIndex);
				string substr;

				// 次のスペース文字が存在しない場合は後半部分のみの処理となるので、ループを抜ける
				if (endIndex < 0)
				{
					substr = str.Substring(beginIndex); // 後半部分
					if ((substr != null) && !string.IsNullOrEmpty(substr))
					{
						int W = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(substr, fontsize);
						list.Add(new StringToken(substr, W, W + spaceW));
					}
					break;
				}
				else
				{
					substr = str.Substring(beginIndex, endIndex - beginIndex); // 前半部分
					// Consecutive spaces produce empty pieces, which are skipped, so "a  b" gives
					// two tokens.
					if ((substr != null) && !string.IsNullOrEmpty(substr))
					{
						int W = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(substr, fontsize);
						list.Add(new StringToken(substr, W, W + spaceW));
					}
					// 前半部分を処理し終えたので、次回、後半部分処理の開始はEndIndexから後半部分の開始位置（半角スペースの次の文字）
					beginIndex = endIndex + STRONG.Length;
				}
                tokenLen += Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(substr, fontsize);
            }

			return list;
        }
	}
}
