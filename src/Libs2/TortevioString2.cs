/*
 * Turns a string into coloured pieces laid out within a line width, showing text between carets in
 * the emphasis colour. setString splits the text into tokens and feeds them one by one to a
 * TortevioString2Factory. The factory wraps lines and starts a new piece whenever emphasis
 * changes, and this class then adopts its piece list, row grouping and line count.
 * adjustTextHalign afterwards shifts each row's alignx for left, right, centred or zigzag
 * alignment. The factory reads fontsize, both colours, oneLineHeight and textLineSetting straight
 * from this object, so these must be set before setString.
 */
using Libs;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

namespace Libs2
{
    /**
	 * 与えられた文字列と幅から、スタイル付けされた文字のリストを作ります
	 * 強調文字 ^ で囲んだ部分は強調色で表示します
	 */
    public class TortevioString2
    {
        // 通常文字の色
        internal Color normal_color;
        // 強調文字の色
        internal Color strong_color;
        // 表示文字列
        protected string str;
        // setString で使われた改行文字
        protected string newLine;
        // フォントサイズ
        internal int fontsize;

        /// <summary>
        /// Read by the factory during setString: its width is the wrap limit, and its alignment
        /// drives adjustTextHalign.
        /// </summary>
        public TextLineOptions textLineSetting;
        public const string STRONG = "^";
        public const string BLANK = " ";

        // デバッグ出力有無
        public static bool debugging = false;

        // 1行の高さ
        internal int oneLineHeight = 0;

        // 行数
        private int lineCnt = 0;
        // 空白文字のWidth
        private int blankWidth = 0;

        /** フォントsプライト */
        protected List<TortevioFont> fontList = new List<TortevioFont>();

        /** 1文字フォントのクラス情報 */
        protected TortevioFontArea fontArea = new TortevioFontArea();

        /*************************************************************
		 *
		 *	コンストラクター
		 *
		 **************************************************************/

        public TortevioString2(int fontsize, string normal_color, string strong_color) : this(fontsize, JColor.get(normal_color, JColor.WHITE), JColor.get(strong_color, JColor.WHITE))
        {

        }
        public TortevioString2(int fontsize, Color normal_color, Color strong_color)
        {
            log("create " + typeof(TortevioString2).Name + " class");
            log("\tfontsize=" + fontsize);
            log("\tnormal_color=" + normal_color);
            log("\tstrong_color=" + strong_color);

            this.fontsize = fontsize;
            this.normal_color = normal_color;
            this.strong_color = strong_color;

            // Measured once for this font size and multiplied by blank counts when rows are
            // aligned.
            this.blankWidth = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(TortevioString2.BLANK, fontsize);

            // Default layout is 500 wide with gap 1.5, left aligned; the area is empty here, so
            // the alignment pass moves nothing.
            setTextLineOptions(new TextLineOptions(500, 1.5f, TextHalign.LEFT));
        }

        /**
		 * フォント情報のリストを取得する。
		 * 各ListのBayabaFontは今設定されている位置に保たれているので、
		 * そのまま表示する場合にのみ使うこと。
		 * setMoveX で移動した状態のものは getFontAreaを使うこと。
		 * @return
		 */
        public List<TortevioFont> getList()
        {
            return this.fontList;
        }
        /**
		 * フォントエリア情報を取得する。
		 * 各ListのBayabaFontは、setMoveXで移動したあとの状態が保たれている。
		 * 表示関連では、こちらを使いましょう。
		 * @return
		 */
        public TortevioFontArea getFontArea()
        {
            return this.fontArea;
        }
        public int getFontSize()
        {
            return this.fontsize;
        }
        public int getWidth()
        {
            return this.textLineSetting.getWidth();
        }
        public void setWidth(int width)
        {
            // Only stores the width; wrapping and alignment use it from the next setString or
            // refresh.
            this.textLineSetting.setWidth(width);
        }
        public void setTextHalign(TextHalign textHalign)
        {
            // Only stored; rows move on the next setString, refresh or setTextLineOptions.
            this.textLineSetting.setTextHalign(textHalign);
        }

        public void setTextLineOptions(TextLineOptions textLineOptions)
        {
            this.textLineSetting = textLineOptions;
            resetLineHeight(textLineOptions.getLineGap());
            // Realigns rows already laid out using the new alignment and width; their y positions
            // keep the old line height until refresh.
            adjustTextHalign();
        }
        /* 行間を変更した場合は、行間変更し表示文字列再計算を行う*/
        public void setTextLineGap(float lineGap)
        {
            this.textLineSetting.setLineGap(lineGap);
            // The factory reads oneLineHeight when it moves to a new line, so the new gap shows
            // only after setString or refresh.
            resetLineHeight(lineGap);
        }
        private void resetLineHeight(float lineGap)
        {
            // Truncated toward zero: fontsize 25 with gap 1.5 gives 37.
            this.oneLineHeight = (int)(this.fontsize * lineGap);
        }

        public Color getNormalColor()
        {
            return this.normal_color;
        }
        public Color getStrongColor()
        {
            return this.strong_color;
        }

        /**
		 * 文字列をセットし、フォント情報のリストを取得する
		 * @param str
		 * @return
		 */
        public List<TortevioFont> setString(string str)
        {
            // CR LF is the default newline separator.
            return setString(str, "\r\n");
        }
        /**
         * 文字列をセットし、フォント情報のリストを取得する
         * @param str
         * @return
         */
        public List<TortevioFont> setString(string str, string newLine)
        {
            log("start setString(string=" + str + ", newLine=" + newLine + ")");
            this.str = str;
            this.newLine = newLine;

            // 手作業で改行するときは、｜を使います。
            if (this.newLine != null && this.newLine.Equals("|"))
            {
                this.newLine = "\\|";
            }

            TortevioString2Factory factory = new TortevioString2Factory(this);
            // Clearing empties the list object returned by the previous call, so a caller still
            // holding it sees it empty; the fields are then replaced by the factory's objects.
            this.fontList.Clear();
            this.fontArea.Clear();

            // Tokens are measured and placed in text order; newline tokens move the factory to the
            // next line.
            foreach (var tk in StringTokenFactory.makeList(str, newLine))
            {
                factory.add(tk);
            }
            // Flushes the tokens still pending in the factory as the last piece; without this call
            // the end of the text would be missing.
            factory.saveForLeft(null);

            this.fontList = factory.fontList;
            this.fontArea = factory.fontArea;
            // Counts lines with no visible text too, so "a\r\n\r\nb" gives 3.
            this.lineCnt = factory.getLineCnt();
            // Alignment runs last because it needs the final rows and the x of each row's last
            // piece.
            adjustTextHalign();
            return this.fontList;
        }

        public void refresh()
        {
            // Repeats layout with the stored text and newline, picking up a changed width, gap or
            // alignment.
            this.setString(this.str, this.newLine);
        }
        public void printInfomation()
        {
            UnityEngine.Debug.Log("---------- TortevioFont List ---------------");
            foreach (TortevioFont font in fontList)
            {
                UnityEngine.Debug.Log("\t" + font.toString());
            }
            UnityEngine.Debug.Log("---------- TortevioFont List ---------------");
            foreach (TortevioFontRow row in this.fontArea)
            {
                UnityEngine.Debug.Log("\t" + row.ToString());
            }
        }

        /// <summary>
        /// For each row, sets one x offset from the current alignment. Each piece stores x plus the
        /// offset, so running this again replaces earlier shifts instead of adding to them.
        /// </summary>
        protected void adjustTextHalign()
        {
            if (this.textLineSetting != null)
            {
                // Row numbers run from 0 to Count-1 because the font area opens a new row only
                // when y grows. A line with no pieces, such as an empty line, gets no row.
                for (int rowNum = 0; rowNum < fontArea.Count; rowNum++)
                {
                    TortevioFontRow row = fontArea.getByLine(rowNum);
                    if (row.size() > 0)
                    {
                        if (this.textLineSetting.getTextHalign() == null)
                        {
                            // With no alignment set, the offset 0 puts pieces back at their
                            // laid-out x.
                            row.moveAlignx(0);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.LEFT)
                        {
                            // Leading blanks are pulled back: two blanks of width 10 give -20.
                            row.moveAlignx(-row.getLeftBlanksCnt() * this.blankWidth);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.RIGHT)
                        {
                            TortevioFont font = row.get(row.size() - 1);
                            int cnt = row.getRightBlanksCnt();
                            // Space left over after the last piece: width 500, last piece at x 300
                            // and 120 wide leave 80.
                            float leftWidth = this.textLineSetting.getWidth() - (font.getX() + Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(font.getString(), fontsize));
                            // Trailing blanks are pushed past the right edge too: one blank of
                            // width 10 gives 80 + 10 = 90.
                            row.moveAlignx(cnt * this.blankWidth + leftWidth);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.CENTER)
                        {
                            TortevioFont font = row.get(row.size() - 1);
                            int cnt = row.getRightBlanksCnt();
                            float leftWidth = this.textLineSetting.getWidth() - (font.getX() + Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(font.getString(), fontsize));
                            // Half of the right-aligned shift: (10 + 80) / 2 = 45.
                            row.moveAlignx((cnt * blankWidth + leftWidth) / 2);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.ZIGZAG)
                        {
                            // Parity follows the font-area row number, so in "a\r\n\r\nb" the b is
                            // row 1 and is right-aligned although it is on the third visual line.
                            if (rowNum % 2 == 0)
                            {
                                int cnt = row.getLeftBlanksCnt();
                                int margin = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(TortevioString2.BLANK, this.fontsize) * cnt;
                                row.moveAlignx(-margin);
                            }
                            else
                            {
                                TortevioFont font = row.get(row.size() - 1);
                                int cnt = row.getRightBlanksCnt();
                                float leftWidth = this.textLineSetting.getWidth() - (font.getX() + Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(font.getString(), fontsize));
                                row.moveAlignx(Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(TortevioString2.BLANK, this.fontsize) * cnt + leftWidth);
                            }
                        }
                    }
                }
            }
        }

        public int getLineCnt()
        {
            return this.lineCnt;
        }
        protected void log(string msg)
        {
            if (TortevioString2.debugging == false) return;
            UnityEngine.Debug.Log(msg);
        }
    }
}
