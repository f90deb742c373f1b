/*
 * Lays out a list of recommended people as a table with three entries per row. Each entry is three
 * TortevioFont pieces: a year symbol, a name and a date. setString checks and parses the text
 * through AppComm and places every piece at a computed x and y. It records each piece both in a
 * flat list and in a TortevioFontArea that groups pieces by y into rows. Line height is the font
 * size times the line gap from TextLineOptions, adjustTextHalign shifts each row's alignx for the
 * chosen alignment, and refresh repeats the last setString call.
 */
using Libs;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Libs2
{
    /**
	 * RcmManTable クラス
	 * 推薦者一覧を1行3件の表として TortevioFont のリストに配置する。
	 * 1件は 歴年記号、名前、年月日 の3つの TortevioFont からなる。
	 */
    public class RcmManTable
    {
        protected Color year_color;
        protected Color name_color;
        protected Color date_color;
        // 表示文字列
        protected string str;
        // setString で使われた改行文字
        protected string newLine;
        protected int fontsize;

        /// <summary>
        /// Width, line gap and horizontal alignment used for layout; setString reads the width for
        /// the column spacing.
        /// </summary>
        public TextLineOptions textLineSetting;
        public const string STRONG = "^";
        public const string BLANK = " ";
        /// <summary>
        /// These three symbols are the same strings that year2char returns for 0, 1 and 2.
        /// </summary>
        public const string YEAR0 = "♡";
        public const string YEAR1 = "♥";
        public const string YEAR2 = "★";

        // デバッグ出力有無
        public static bool debugging = false;

        // 1行の高さ
        private int oneLineHeight = 0;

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

        public RcmManTable(int fontsize, string year_color, string name_color, string date_color) : this(fontsize, JColor.get(year_color, JColor.WHITE), JColor.get(name_color, JColor.WHITE), JColor.get(date_color, JColor.GRAY))
        {
        }
        public RcmManTable(int fontsize, Color year_color, Color name_color, Color date_color)
        {
            log("create " + typeof(RcmManTable).Name + " class");
            log("\tfontsize=" + fontsize);
            log("\tyear_color=" + year_color);
            log("\tsname_color=" + name_color);
            this.fontsize = fontsize;
            this.year_color = year_color;
            this.name_color = name_color;
            this.date_color = date_color;
            // Measured once for this font size; adjustTextHalign multiplies it by counts of
            // leading or trailing spaces.
            this.blankWidth = Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(TortevioString2.BLANK, fontsize);
            // Default layout is 500 wide with line gap 1.5, left aligned; the font area is still
            // empty here, so the alignment pass inside moves nothing.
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
            // Only the stored width changes; pieces already placed keep their x until setString or
            // refresh runs again.
            this.textLineSetting.setWidth(width);
        }
        public void setTextHalign(TextHalign textHalign)
        {
            // Only stored; rows move once adjustTextHalign or setTextLineOptions runs.
            this.textLineSetting.setTextHalign(textHalign);
        }

        public void setTextLineOptions(TextLineOptions textLineOptions)
        {
            this.textLineSetting = textLineOptions;
            // Recomputes the line height from the new gap, then realigns the existing rows; y
            // positions already laid out are not recomputed.
            resetLineHeight(textLineOptions.getLineGap());
            adjustTextHalign();
        }
        /* 行間を変更した場合は、行間変更し表示文字列再計算を行う*/
        public void setTextLineGap(float lineGap)
        {
            this.textLineSetting.setLineGap(lineGap);
            // Only the stored height changes; pieces already placed keep their y until setString
            // or refresh.
            resetLineHeight(lineGap);
        }
        private void resetLineHeight(float lineGap)
        {
            // Truncated toward zero: fontsize 24 with gap 1.5 gives 36, and fontsize 25 gives 37
            // from 37.5.
            this.oneLineHeight = (int)(this.fontsize * lineGap);
        }

        public Color getYearColor()
        {
            return this.year_color;
        }
        public Color getNameColor()
        {
            return this.name_color;
        }
        public Color getDateColor()
        {
            return this.date_color;
        }

        /**
		 * 文字列をセットし、フォント情報のリストを取得する
		 * @param str
		 * @return
		 */
        public List<TortevioFont> setString(string str)
        {
            // CR LF is the newline when none is given.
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
            // Kept so that refresh can repeat this call.
            this.str = str;
            this.newLine = newLine;

            // A fresh list and font area are built each call.
            this.fontList = new List<TortevioFont>();
            // Because new objects are created, a list or area returned by an earlier getList or
            // getFontArea keeps its old contents.
            this.fontArea = new TortevioFontArea();

            if (this.newLine != null && this.newLine.Equals("|"))
            {
                this.newLine = "\\|";
            }

            // Text that AppComm does not recognise as a recommender list gives null, with the list
            // and area already replaced by empty ones.
            if (!AppComm.isRcmManList(str))
            {
                return null;
            }

            ResultRecommendList listItem = AppComm.parseRecommendList(str, false);
            // A negative count from the parser gives an empty list rather than null.
            if (listItem.getCnt() < 0)
            {
                this.fontList = new List<TortevioFont>();
                return this.fontList;
            }

            // Entry i goes to column i % 3 and row i / 3, so i = 4 lands in column 1 of row 1.
            int ONELINE_CNT = 3;
            // Holds the piece added last, so the next piece of the same entry can be placed to its
            // right.
            TortevioFont bef = null;
            for (int i = 0; i < listItem.getCnt(); i++)
            {
                RcmMan rcmMan = listItem.get(i);

                int X_NUM = i % ONELINE_CNT;
                int Y_NUM = i / ONELINE_CNT;

                // Column width uses integer division: width 500 gives 166, so the columns start at
                // x = 0, 166 and 332.
                int x0 = X_NUM * (this.textLineSetting.getWidth() / 3) + 0;
                int y0 = Y_NUM * oneLineHeight + 0;

                // 歴年
                this.fontList.Add(bef = new TortevioFont(year2char(rcmMan.getYear().Value), this.year_color, x0, y0, 100));
                // All pieces of one table row share y0, so the font area groups them, up to nine,
                // into one TortevioFontRow.
                this.fontArea.add(bef);

                // 名前
                this.fontList.Add(bef = new TortevioFont(rcmMan.getName(), this.name_color, bef.getX() + 30, y0, 100));
                // The name starts a fixed 30 units right of the year symbol, whatever the symbol's
                // width.
                this.fontArea.add(bef);

                // 年月日
                this.fontList.Add(bef = new TortevioFont(rcmMan.getDate(), this.date_color, bef.getX() + Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(rcmMan.getName() + TortevioString2.BLANK, fontsize), y0, 100));
                // The date starts after the measured width of the name plus one blank, counted
                // from the name's x.
                this.fontArea.add(bef);
            }

            // No alignment pass runs here, so each piece's alignx still equals its x until
            // adjustTextHalign or setTextLineOptions is called.
            return this.fontList;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the three year symbols and any other value to its decimal digits, so
        /// 7 gives "7".
        /// </summary>
        public static string year2char(int year)
        {
            if (year == 0)
            {
                return "♡";
            }
            else if (year == 1)
            {
                return "♥";
            }
            else if (year == 2)
            {
                return "★";
            }
            return year.ToString() ?? "";
        }

        public void refresh()
        {
            // Repeats layout with the stored text and newline, so the current width and line
            // height take effect.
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
        /// offset, so a second run replaces earlier shifts rather than adding to them.
        /// </summary>
        public void adjustTextHalign()
        {
            if (this.textLineSetting != null)
            {
                // Rows are looked up by number 0 to Count-1, the range the font area assigns as it
                // opens one row per new y.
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
                            // Leading blanks are pulled back: two blanks of width 10 give an
                            // offset of -20.
                            row.moveAlignx(-row.getLeftBlanksCnt() * this.blankWidth);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.RIGHT)
                        {
                            TortevioFont font = row.get(row.size() - 1);
                            int cnt = row.getRightBlanksCnt();
                            // Free space right of the last piece: width 500, last piece at x 300
                            // with a string 120 wide leaves 80.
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
                            // Half of the right-aligned shift: with the numbers above, 90 / 2 =
                            // 45.
                            row.moveAlignx((cnt * blankWidth + leftWidth) / 2);
                        }
                        else if (this.textLineSetting.getTextHalign() == TextHalign.ZIGZAG)
                        {
                            // Even-numbered rows are left-aligned and odd-numbered rows
                            // right-aligned, by the font area's row number.
                            if (rowNum % 2 == 0)
                            {
                                int cnt = row.getLeftBlanksCnt();
                                // Same shift as the LEFT case, but the blank width is measured
                                // again here instead of read from blankWidth.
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
            if (RcmManTable.debugging == false) return;
            UnityEngine.Debug.Log(msg);
        }
    }
}
