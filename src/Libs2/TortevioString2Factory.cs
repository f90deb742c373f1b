/*
 * Places tokens on lines for TortevioString2. add measures each token and appends it to a pending
 * group. Before appending, it saves the pending group as one TortevioFont if the new token's
 * emphasis differs from the previous token's or if the token would pass the width limit; a width
 * overflow also moves layout to the next line. Newline tokens only end the line. Saved pieces go
 * into both fontList and fontArea, which TortevioString2 takes over after its final saveForLeft
 * call.
 */
using Libs;
using System.Collections.Generic;
using UnityEngine;

namespace Libs2
{
    /**
	 * TortevioString2クラスの処理で使われる補助クラス。
	 * fontList、fontArea へ登録したい情報を作ります。
	 */
    internal class TortevioString2Factory
    {
        /// <summary>
        /// curStrongType starts at STRONG_BEFORE (0); after the first token it is STRONG_IN or
        /// STRONG_OUT, matching the previous token's emphasis.
        /// </summary>
        public const int STRONG_IN = 2;
        public const int STRONG_BEFORE = 0;
        public const int STRONG_OUT = 1;

        // 強調表示中の状態 STRONG_BEFORE, STRONG_IN, STRONG_OUT
        private int curStrongType;
        /// <summary>
        /// Width placed on the current line so far; reset only when a new line starts, and used as
        /// the width of each saved piece.
        /// </summary>
        private int added_width;		// ここに詰めた文字の幅

        // 左上の位置
        private float x0;
        /// <summary>
        /// x0 and y0 are where the pending group will be saved; curx is where the next token would
        /// start.
        /// </summary>
        private float y0;
        // 次に配置すべき位置
        private float curx;
        private float cury;

        // 次に配置すべき行
        private int curline;

        private bool curline_validtext;
        private bool curIsStrong;

        /// <summary>
        /// The owning TortevioString2, read for font size, colours, line height and options.
        /// </summary>
        private TortevioString2 bstring;

        private StringTokenList tokenList = new StringTokenList();
        internal List<TortevioFont> fontList = new List<TortevioFont>();
        internal TortevioFontArea fontArea = new TortevioFontArea();

        public TortevioString2Factory(TortevioString2 bstring2)
        {
            this.bstring = bstring2;
        }

        internal void add(StringToken tk)
        {
            log("#add(" + tk + ")");
            // A newline token never joins the group; it saves what is pending and advances the
            // line.
            if (tk.isNewlineType())
            {
                saveForNextLine(tk);
                return;
            }

            // Each token is measured at the owning string's font size.
            tk.setWidth(Scenegleton<StringWidthProviderObject>.Instance.getStringWidth(tk.getString(), this.bstring.fontsize));
            log("\twidth=" + tk.getWidth());

            // The first token has nothing before it to compare with, so it is simply added.
            if (curStrongType == STRONG_BEFORE)
            {
                log("\tcase 1");
            }
            else if (curStrongType == STRONG_IN)
            {
                if (tk.IsStrong())
                {
                    log("\tcase 2");
                    // Wrap check: with width 500 and 480 already placed, a 40-wide token makes 520
                    // and goes to the next line.
                    if ((this.bstring.textLineSetting != null) && ((added_width + tk.getWidth()) > this.bstring.textLineSetting.getWidth()))
                    {
                        saveForNextLine(tk);
                    }
                }
                else
                {
                    log("\tcase 3");
                    if ((this.bstring.textLineSetting != null) && ((added_width + tk.getWidth()) > this.bstring.textLineSetting.getWidth()))
                    {
                        saveForNextLine(tk);
                    }
                    else
                    {
                        // 強調文字を入れ終わったので、ここまでを登録します
                        saveForLeft(tk);
                    }
                }
            }
            else if (curStrongType == STRONG_OUT)
            {
                if (tk.IsStrong())
                {
                    log("\tcase 4");
                    if ((this.bstring.textLineSetting != null) && ((added_width + tk.getWidth()) > this.bstring.textLineSetting.getWidth()))
                    {
                        // 次の行に送る
                        saveForNextLine(tk);
                    }
                    else
                    {
                        // 今までのを登録する
                        saveForLeft(tk);
                    }
                }

                else
                {
                    log("\tcase 5");
                    if ((this.bstring.textLineSetting != null) && ((added_width + tk.getWidth()) > this.bstring.textLineSetting.getWidth()))
                    {
                        // 次の行に送る
                        saveForNextLine(tk);
                    }
                }
            }

            // Set after any save above, so a saved group takes the colour of the tokens already in
            // it, not of the new token.
            this.curIsStrong = tk.IsStrong();
            this.tokenList.Add(tk);
            this.added_width += tk.getWidth();
            this.curx += tk.getWidth();
            log("\tcurx=" + this.curx);

            this.curStrongType = tk.IsStrong() ? STRONG_IN : STRONG_OUT;

            log("\t# end add # strong=" + getStrongName() + ", curstring=[" + tokenList + "],  curStrong=" + curIsStrong + ", curx=" + curx + ", cury=" + cury + ", x0=" + x0 + ", y0=" + y0 + ", added_width=" + added_width + ", curline_validtext=" + curline_validtext + ")");

            if (tk != null && tk.isNoBlankType() && curline_validtext == false)
            {
                curline_validtext = true;
            }
        }

        public string getStrongName()
        {
            switch (this.curStrongType)
            {
                case STRONG_BEFORE:
                    return "STRONG_BEFORE";
                case STRONG_IN:
                    return "STRONG_IN";
                default:
                    return "STRONG_OUT";
            }
        }
        /**
		 * TortevioFontに情報を登録する。
		 * この時点で引数tkは前回とは異なる強調状態のはずだが、登録される強調状態は前回の強調状態となる。
		 * @param tk			次のトークン
		 */
        private void save(StringToken tk)
        {
            if (tokenList.Count > 0)
            {
                string str = tokenList.toString();
                log("\t###save### strong=" + getStrongName() + ", curstring=[###" + str + "###],  curStrong=" + curIsStrong + ", curx=" + curx + ", cury=" + cury + ", x0=" + x0 + ", y0=" + y0 + ")");
                TortevioFont font = new TortevioFont(str, (curIsStrong ? bstring.strong_color : bstring.normal_color), x0, y0, added_width);
                fontList.Add(font);
                fontArea.add(font);
                tokenList.Clear();
                // The next group starts where this one ended on the same line.
                x0 = this.curx;
            }
        }

        internal void saveForLeft(StringToken tk)
        {
            log("\t#saveForLeft");
            save(tk);
        }

        private void saveForNextLine(StringToken tk)
        {
            log("\t#saveForNextLine");
            save(tk);
            // The group is saved on the old line first; then x returns to 0 and y moves down one
            // line height, so with a 36-high line the next group sits at y0 + 36.
            added_width = 0;
            x0 = 0;
            curx = 0;
            y0 += bstring.oneLineHeight;
            curline++;
            curline_validtext = false;
        }

        public int getLineCnt()
        {
            // Line numbers start at 0, so empty input gives 1.
            return this.curline + 1;
        }
        protected static void log(string msg)
        {
            if (TortevioString2.debugging == false) return;
            UnityEngine.Debug.Log(msg);
        }
    }
}
