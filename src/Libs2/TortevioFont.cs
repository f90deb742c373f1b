/*
 * One placed piece of text: its string, colour, laid-out x and y, width, and an aligned position.
 * The aligned position starts equal to x and y and is shifted by moveAlignx or moveAligny.
 * makeInstance builds a piece from a list of tokens, and the blank-count methods let row alignment
 * skip leading or trailing spaces.
 */
using Libs;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libs2
{
    /**
    * 描画エリアの情報
    */
    public class TortevioFont
    {
        // 文字列
        private string str;
        // 描画色
        private Color jcolor;
        // x座標
        private float x;
        // y座標
        private float y;
        // 縦軸移動後のx座標
        private float alignx;
        // 横軸移動後のy座標
        private float aligny;
        // 幅
        private int width;

        public TortevioFont(string str, Color jcolor, float x, float y, int width)
        {
            this.str = str;
            this.jcolor = jcolor;
            this.x = x;
            this.y = y;
            this.width = width;
            this.alignx = x;
            this.aligny = y;
        }

        public static TortevioFont makeInstance(List<StringToken> list, Color jcolor, float x, float y)
        {
            string s = "";
            int wid = 0;
            for (int i = 0; i < list.Count; i++)
            {
                StringToken tk = list[i];
                // Tokens are joined with one space between them, so "ab" and "cd" give "ab cd",
                // while the width is the sum of the token widths only.
                s += i == 0 ? tk.getString() : " " + tk.getString();
                wid += tk.getWidth();
            }

            return new TortevioFont(s, jcolor, x, y, wid);
        }

        public bool isBlanks()
        {
            // Null, empty or all-whitespace strings count as blank.
            return this.str == null || this.str.Trim().Equals("");
        }
        /// <summary>
        /// Counts spaces from the start: "  ab" gives 2, "ab" gives 0 and "   " gives 3.
        /// </summary>
        public int getLeftBlanksCnt()
        {
            int len = this.str.Length;
            int firstNoSpaceIndex = -1;
            int index = 0;
            while (index < len && str[index] == ' ')
            {
                firstNoSpaceIndex = index++;
            }
            return firstNoSpaceIndex + 1;
        }
        /// <summary>
        /// Counts spaces from the end: "ab  " gives 2, and an all-space string gives its full
        /// length.
        /// </summary>
        public int getRightBlanksCnt()
        {
            int len = this.str.Length;
            int lastNoSpaceIndex = len;
            int index = len - 1;
            while (0 <= index && this.str[index] == ' ')
            {
                lastNoSpaceIndex = index--;
            }
            return len - lastNoSpaceIndex;
        }

        public string getString()
        {
            return this.str;
        }
        public Color getJColor()
        {
            return this.jcolor;
        }
        public float getX()
        {
            return this.x;
        }
        public float getY()
        {
            return this.y;
        }

        /// <summary>
        /// The shift is applied to the original x, not to the last aligned value, so two calls with
        /// 10 leave alignx at x + 10.
        /// </summary>
        public void moveAlignx(float movex)
        {
            this.alignx = this.x + movex;
        }
        public void moveAligny(float movey)
        {
            this.aligny = this.y + movey;
        }
        public float getAlignx()
        {
            return this.alignx;
        }
        public float getAligny()
        {
            return this.aligny;
        }

        public int getWidth()
        {
            return this.width;
        }

        public string toString()
        {
            return "[string=" + str + ", color=" + jcolor + ", x=" + x + ", y=" + y + ", width=" + width + "]";
        }
    }
}
