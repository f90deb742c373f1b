/*
 * Splits text into tokens for layout. StringTokenFactory.makeList cuts the text at each newline
 * string and feeds every character through a small state machine. The machine groups runs of
 * spaces and runs of other characters into separate tokens, while a caret toggles the emphasis
 * flag and is itself dropped. Each StringToken records its kind, text and emphasis, plus a width
 * the caller sets after measuring. Newline tokens carry no text and sit between the pieces of each
 * line.
 */
using Libs;
using System.Collections.Generic;

namespace Libs2
{
    /**
	 * 文字列をトークン分類し、TortevioString2Factoryに渡す
	 */
    public class StringToken
    {
        // 空白以外の文字が含まれるtype
        public const string TYPE_NOBLANK = "noblank";
        // 空白文字のみのtype
        public const string TYPE_BLANKS = "blanks";
        // 改行文字
        public const string TYPE_NEWLINE = "newline";

        /// <summary>
        /// Holds one of the three TYPE_ constants; the is...Type checks compare against them.
        /// </summary>
        private string type;	// "noblank","blanks","newline"
        private string str;
        private bool isStrong;
        // 文字列幅
        private int width;

        /// <summary>
        /// A newline token: no text and not emphasised.
        /// </summary>
        public StringToken() : this(TYPE_NEWLINE, null, false)
        {
        }
        public StringToken(string type, string str, bool isStrong)
        {
            this.type = type;
            this.str = str;
            this.isStrong = isStrong;
        }

        public string getString()
        {
            return this.str;
        }
        public string getType()
        {
            return this.type;
        }
        public bool IsStrong()
        {
            return this.isStrong;
        }
        public bool isNewlineType()
        {
            return this.type.Equals(TYPE_NEWLINE);
        }
        public bool isBlanksType()
        {
            return this.type.Equals(TYPE_BLANKS);
        }
        public bool isNoBlankType()
        {
            return this.type.Equals(TYPE_NOBLANK);
        }

        /// <summary>
        /// Zero until setWidth is called, which TortevioString2Factory.add does when it measures
        /// the token.
        /// </summary>
        public int getWidth()
        {
            return this.width;
        }
        public void setWidth(int width)
        {
            this.width = width;
        }

        public string toString()
        {
            return "[type=" + type + ", string=" + str + ", isStrong=" + isStrong + "]";
        }
    }

    public class StringTokenFactory
    {
        /// <summary>
        /// curtype is CURTYPE_NULL whenever curstring is empty; otherwise it names the kind of run
        /// being collected.
        /// </summary>
        public const string CURTYPE_NULL = "null";
        public const string CURTYPE_NOBLANK = "noblank";
        public const string CURTYPE_BLANKS = "blanks";
        public const char STRONG = '^';
        public const char BLANK = ' ';

        private List<StringToken> list;
        private string curtype;
        private string curstring;
        /// <summary>
        /// Emphasis state; a newline does not reset it, so an unclosed caret carries emphasis into
        /// the following lines.
        /// </summary>
        private bool isStrong;

        public StringTokenFactory() : this(10)
        {
        }
        /// <summary>
        /// cnt only sets the starting capacity of the token list.
        /// </summary>
        public StringTokenFactory(int cnt)
        {
            this.curtype = CURTYPE_NULL;
            this.curstring = "";
            this.isStrong = false;
            this.list = new List<StringToken>(cnt);
        }

        private List<StringToken> getList()
        {
            return this.list;
        }
        /// <summary>
        /// Example: "ab ^cd^" yields "ab" (noblank), " " (blanks) and "cd" (noblank, emphasised);
        /// the carets produce no token.
        /// </summary>
        private void addChar(char c)
        {
            if (curtype.Equals(CURTYPE_NULL))
            {
                if (c == STRONG)
                {
                    // The run is saved before the flag flips, so it keeps the emphasis it was
                    // collected under.
                    this.save(false);
                    isStrong = !isStrong;
                }
                else if (c == BLANK)
                {
                    curtype = CURTYPE_BLANKS;
                    curstring += c;
                }
                else
                {
                    curtype = CURTYPE_NOBLANK;
                    curstring += c;
                }
            }
            else if (curtype.Equals(CURTYPE_NOBLANK))
            {
                if (c == STRONG)
                {
                    save(false);
                    isStrong = !isStrong;
                }
                else if (c == BLANK)
                {
                    save(false);
                    curtype = CURTYPE_BLANKS;
                    // save has reset curtype to null, so the new blank run's type and text are set
                    // here directly.
                    curstring = "" + BLANK;
                }
                else
                {
                    curstring += c;
                }
            }
            else if (curtype.Equals(CURTYPE_BLANKS))
            {
                if (c == STRONG)
                {
                    save(false);
                    isStrong = !isStrong;
                }
                else if (c == BLANK)
                {
                    this.curstring += c;
                }
                else
                {
                    save(false);
                    curtype = CURTYPE_NOBLANK;
                    curstring = "" + c;
                }
            }
        }
        /// <summary>
        /// An empty run adds nothing, so consecutive carets or a caret at the start do not create
        /// empty tokens.
        /// </summary>
        private void save(bool newline)
        {
            if (!curstring.Equals(""))
            {
                this.list.Add(new StringToken(curtype, curstring, isStrong));
                curstring = "";
                curtype = CURTYPE_NULL;
            }

            if (newline)
            {
                this.list.Add(new StringToken());
            }
        }

        public static List<StringToken> makeList(string str, string newLine)
        {
            log("########## StringTokenFactory.makeList(" + str + ")");
            StringTokenFactory parts = new StringTokenFactory();
            // StringSplitOptions.None keeps empty pieces, so "a\r\n\r\nb" splits into "a", "" and
            // "b", and two newline tokens end up between a and b.
            string[] temp = str.Split(new string[] { newLine }, System.StringSplitOptions.None);
            for (int i = 0; i < temp.Length; i++)
            {
                if (i > 0)
                {
                    // The pending run of the previous piece is saved before its newline token, so
                    // tokens stay in text order.
                    parts.save(true);
                }
                makeList1(temp[i], parts);
            }

            // Saves the last run; no newline token follows the final piece.
            parts.save(false);

            return parts.getList();
        }

        public static void makeList1(string str, StringTokenFactory parts)
        {
            log("########## StringTokenFactory.makeList1(" + str + ")");
            if (str != null)
            {
                for (int i = 0; i < str.Length; i++)
                {
                    parts.addChar(str[i]);
                }
            }
        }

        protected static void log(string msg)
        {
            if (TortevioString2.debugging == false) return;
            UnityEngine.Debug.Log(msg);
        }
    }
}
