/*
 * Groups placed pieces into rows numbered from 0. add opens the next row number whenever a piece's
 * y exceeds the last y seen, so y = 0, 0, 45 fill rows 0, 0 and 1, and an equal or smaller y joins
 * the current row. getByLine searches the rows and appends a new one when the number is missing.
 */
using Libs;
using System.Collections.Generic;
using UnityEngine;

namespace Libs2
{
    /**
    * 行毎の描画エリア情報
    */
    public class TortevioFontArea : List<TortevioFontRow>
    {
        private const long serialVersionUID = 1L;

        private int line = -1;
        private float lasty = -1;

        public void add(TortevioFont tortevioFont)
        {
            if (this.lasty < tortevioFont.getY())
            {
                this.line++;
                this.lasty = tortevioFont.getY();
            }
            getByLine(this.line).add(tortevioFont);
        }


        public TortevioFontRow getByLine(int lineNum)
        {
            foreach (TortevioFontRow row in this)
            {
                if (row.lineNum == lineNum)
                {
                    return row;
                }
            }
            TortevioFontRow appRow = new TortevioFontRow(lineNum);
            this.Add(appRow);
            return appRow;
        }
    }
}
