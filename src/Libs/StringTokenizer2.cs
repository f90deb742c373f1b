/*
 * Splits a string on a delimiter string one piece per call. cur marks where the next piece begins,
 * and ended records that the final piece has been handed out. nextTokenFull returns each piece
 * with its delimiter attached. nextToken drops the last character of every piece except the final
 * one. nextTokenToLast returns the remainder and countTokens reads ahead, and neither moves the
 * cursor. For a non-empty delimiter, a source with n delimiters yields n + 1 pieces, with an empty
 * last piece when the source ends with the delimiter.
 */
using System;

namespace Libs
{
    internal class StringTokenizer2
    {
        private String src;
        private String del;
        /// <summary>
        /// When true, each piece from nextTokenFull keeps its trailing delimiter; the two-argument
        /// constructor sets it to true.
        /// </summary>
        private bool delIncluding = true;
        
        private int cur;
        private bool ended;
        
        public StringTokenizer2(String src, String del) : this(src,del,true)
        {
        }
        
        public StringTokenizer2(String src, String del, bool delIncluding)
        {
            this.src = src;
            this.del = del;
            cur = 0;
            this.delIncluding = delIncluding;
            ended = false;
        }
        
        public bool hasMoreTokens()
        {
            // Stays true while text remains or while the final piece, which may be empty, has not
            // yet been returned.
            return cur < src.Length || !ended;
        }
        
        public String nextTokenFull()
        {
            // At or past the end, the first call returns the empty final piece (for example after
            // "a^") and later calls return null.
            if (cur >= src.Length)
            {
                if (!ended)
                {
                    ended = true;
                    return "";
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // An empty delimiter would match at every position, so the whole source is
                // returned as a single final piece.
                if (del.Equals(""))
                {
                    cur = src.Length;
                    ended = true;
                    return src;
                }
                
                int nextCur = src.IndexOf(del, cur);
                // No further delimiter means the piece runs to the end of the source and is the
                // last one.
                if (nextCur < 0)
                {
                    nextCur = src.Length;
                    ended = true;
                }
                
                int start = cur;
                // Skips past the delimiter. For "a^b" with "^", the first call returns "a^" and
                // leaves cur at 2. The second call finds no delimiter, returns "b", sets ended and
                // puts cur beyond the length, which is why end is clamped below.
                cur = nextCur + del.Length;
                if (delIncluding)
                {
                    int end = nextCur + del.Length;
                    
                    if (end > src.Length)
                    {
                        end = src.Length;
                    }
                    
                    return src.Substring(start, end - start);
                }
                else
                {
                    return src.Substring(start, nextCur - start);
                }
            }
        }
        
        public String nextToken()
        {
            String token = nextTokenFull();
            // Drops one trailing character, which for the one-character "^" delimiter is the
            // delimiter itself. The final piece carries no delimiter and is returned whole; empty
            // and null results pass through unchanged.
            if (token != null && token.Length >= 1)
            {
                if (!hasMoreTokens())
                    return token.Substring(0, (token.Length) - (0));
                else
                    return token.Substring(0, (token.Length - 1) - (0));
            }
            else
            {
                return token;
            }
        }
        
        /// <summary>
        /// Returns everything from the cursor on without advancing it, or the same empty-then-null
        /// sequence as nextTokenFull once at the end.
        /// </summary>
        public String nextTokenToLast()
        {
            if (cur >= src.Length)
            {
                if (!ended)
                {
                    ended = true;
                    return "";
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return src.Substring(cur);
            }
        }
        
        public int countTokens()
        {
            if (!hasMoreTokens())
            {
                return 0;
            }
            
            if (del.Equals(""))
            {
                return 1;
            }
            
            // Counts the remaining pieces as one plus each delimiter found from the cursor onward.
            // It uses a local copy so the real cursor stays put; "b^c" from the start gives 2.
            int cnt = 1;
            int cur = this.cur;
            
            while (true)
            {
                cur = src.IndexOf(del, cur);
                if (cur < 0)
                {
                    return cnt;
                }
                
                cur = cur + del.Length;
                cnt++;
            }
        }
    }
}
