/*
 * A list of StringToken with helpers that test whether it holds only blanks and join its texts.
 */
using Libs;

namespace Libs2
{
    public class StringTokenList : System.Collections.Generic.List<StringToken>
    {
        public StringTokenList() : base()
        {
        }
        public StringTokenList(int size) : base()
        {
            this.Capacity = size;
        }
        /// <summary>
        /// True for an empty list and for a list of only blank or newline tokens.
        /// </summary>
        public bool isAllBlank()
        {
            foreach (StringToken tk in this)
            {
                if (tk.isNoBlankType())
                {
                    return false;
                }
            }
            return true;
        }

        public string toString()
        {
            // Joins the token strings with nothing between them, unlike TortevioFont.makeInstance,
            // which adds spaces.
            var ret = "";
            foreach (StringToken tk in this)
            {
                ret += tk.getString();
            }
            return ret;
        }
    }
}
