/*
 * Holds the pieces of one row in the order added, with their summed width and the last x shift
 * applied. moveAlignx passes one shift to every piece, and the blank-count methods measure spaces
 * at the row's ends for the alignment code.
 */
using Libs;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libs2
{
    /**
    * 行描画エリア情報
    */
    public class TortevioFontRow
    {
        internal int lineNum;
        protected List<TortevioFont> list = new List<TortevioFont>();
        private float movex;
        private int width;

        internal TortevioFontRow(int lineNum)
        {
            this.lineNum = lineNum;
        }

        internal void add(TortevioFont tortevioFont)
        {
            this.list.Add(tortevioFont);
            // The row width is the plain sum of piece widths, with no gaps between pieces.
            this.width += tortevioFont.getWidth();
            log("#add tortevioFont() " + tortevioFont.toString());
            log("#tortevioFontRow.width=" + width);
        }

        public List<TortevioFont> getList()
        {
            return this.list;
        }
        public int getWidth()
        {
            return this.width;
        }
        public TortevioFont get(int col)
        {
            // An out-of-range column gives null instead of throwing.
            if (col < 0 || this.list.Count <= col)
            {
                return null;
            }
            return this.list[col];
        }
        public int size()
        {
            return this.list.Count;
        }
        public float getMovex()
        {
            return this.movex;
        }
        /// <summary>
        /// Each piece gets the same offset from its own x, so the row moves as a block.
        /// </summary>
        public void moveAlignx(float movex)
        {
            this.movex = movex;
            foreach (TortevioFont font in list)
            {
                font.moveAlignx(movex);
            }
        }
        /// <summary>
        /// Leading-space count of the row, starting from its first piece; used for LEFT rows and
        /// even ZIGZAG rows.
        /// </summary>
        public int getLeftBlanksCnt()
        {
            int totalCnt = 0;
            for (int index = 0; 0 <= index && index < this.size(); index++)
            {
                TortevioFont font = this.get(index);
                int cnt = font.getLeftBlanksCnt();
                totalCnt += cnt;
                if (!font.getString().Equals(totalCnt))
                {
                    break;
                }
            }
            return totalCnt;
        }
        /// <summary>
        /// Trailing-space count of the row, starting from its last piece; used for RIGHT, CENTER
        /// and odd ZIGZAG rows.
        /// </summary>
        public int getRightBlanksCnt()
        {
            int totalCnt = 0;
            for (int index = this.size() - 1; 0 <= index && index < this.size(); index--)
            {
                TortevioFont font = this.get(index);
                int cnt = font.getRightBlanksCnt();
                totalCnt += cnt;
                if (!font.getString().Equals(totalCnt))
                {
                    break;
                }
            }
            return totalCnt;
        }

        public void printInformation(string header)
        {
            UnityEngine.Debug.Log(header + "---------- TortevioFontRow ---------------");
            foreach (TortevioFont font in list)
            {
                UnityEngine.Debug.Log(header + "\t" + font.toString());
            }
        }
        protected static void log(string msg)
        {
            if (TortevioString2.debugging == false) return;
            UnityEngine.Debug.Log(msg);
        }
    }
}
