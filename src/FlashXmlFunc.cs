/*
 * Static string helpers that pull values out of "name=value" text, cut strings at delimiters and
 * truncate them. Others mark a morpheme inside a longer word with OPEN and CLOSE markers or map
 * media URLs to a path under CONTENTS_DIR. The methods work on their arguments alone and keep no
 * state. Several share one search pattern: a value starts after the first "name=" and runs to a
 * delimiter or the end of the string. Each method signals a failed lookup in its own way: null, an
 * empty string, the source unchanged, or the sentinels -1 and -2.
 */
using System;
using UnityEngine;

public class FlashXmlFunc
{
    /// <summary>
    /// The path segment that forService keeps or prepends.
    /// </summary>
    public const string CONTENTS_DIR = "/CONTENTS";

    public static string getMax(string src, int MAX)
    {
        return getMax(src, MAX, false);
    }

    /// <summary>
    /// Cuts src to at most MAX characters. With rich it keeps MAX - 3 characters and adds "...", so
    /// "abcdefghij" with MAX 6 gives "abc...". When MAX is 3 or less the plain cut is used, and
    /// null or short input is returned unchanged.
    /// </summary>
    public static string getMax(string src, int MAX, bool rich)
    {
        if (src != null && src.Length > MAX)
        {
            if (rich)
            {
                string finish = "...";
                if (MAX - finish.Length > 0)
                {
                    return src.Substring(0, MAX - finish.Length) + finish;
                }
            }

            return src.Substring(0, MAX);
        }

        return src;
    }

    /// <summary>
    /// Replaces the first occurrence of regex, which is matched as plain text, not as a pattern:
    /// "a-b-c", "-", "+" gives "a+b-c". An empty regex is found at index 0, so repl is prepended.
    /// </summary>
    public static string replaceFirst(string src, string regex, string repl)
    {
        int start = src.IndexOf(regex);

        if (start == -1)
        {
            return src;
        }

        int end = start + regex.Length;
        string frontSrc = src.Substring(0, start);
        string backSrc = src.Substring(end);

        return frontSrc + repl + backSrc;
    }

    /// <summary>
    /// Replaces each match once, left to right; inserted text is not searched again.
    /// </summary>
    public static string replaceAll(string src, string regex, string repl)
    {
        // string.Replace throws on an empty search string, so that case returns src unchanged.
        if (regex.Length == 0)
        {
            return src;
        }
        return src.Replace(regex, repl);
    }

    /// <summary>
    /// Takes the text after the first "varName=" up to the next endStr or the end. For "a=1;c=3",
    /// "c", ";" it finds "c=" at 4, starts at 6, finds no ";" and returns "3". The match can sit
    /// inside a longer name, as "ba=" does for "a". It returns null when the name is absent.
    /// </summary>
    public static string getStrValueFromLine(string src, string varName, string endStr)
    {
        string varString = varName + "=";
        int start = src.IndexOf(varString);
        if (start < 0)
        {
            return null;
        }

        start += varString.Length;
        int end = src.IndexOf(endStr, start);
        if (end < 0)
        {
            end = src.Length;
        }

        return src.Substring(start, end - start);
    }

    /// <summary>
    /// Returns -1 when the name is absent and -2 when its text is not an integer, including an
    /// empty value.
    /// </summary>
    public static int getIntValueFromLine(string src, string varName, string endStr)
    {
        string value = getStrValueFromLine(src, varName, endStr);

        if (value == null)
        {
            return -1;
        }

        int num = -2;

        try
        {
            num = int.Parse(value);
        }
        catch (FormatException)
        {
        }

        return num;
    }

    /// <summary>
    /// DELS is a set of single characters, and the cut is made at the earliest of them. For
    /// example, "k1,v;x", ",;" gives "k1". If none of them occurs, src is returned whole.
    /// </summary>
    public static string getLeftEach(string src, string DELS)
    {
        // CHAR 단위로 찾아서 제일 작은 값을 리턴한다.
        int minStart = -1;
        for (int i = 0; i < DELS.Length; i++)
        {
            int start = src.IndexOf(DELS[i]);
            if (start >= 0)
            {
                if (minStart == -1)
                {
                    minStart = start;
                }
                else if (start < minStart)
                {
                    minStart = start;
                }
            }
        }

        if (minStart < 0)
        {
            return src;
        }

        return src.Substring(0, minStart);
    }

    /// <summary>
    /// Returns the text after the earliest delimiter character. Unlike getLeftEach, it gives null
    /// when none occurs.
    /// </summary>
    public static string getRightEach(string src, string DELS)
    {
        // CHAR 단위로 찾아서 제일 작은 값을 리턴한다.
        int minStart = -1;
        for (int i = 0; i < DELS.Length; i++)
        {
            int start = src.IndexOf(DELS[i]);
            if (start >= 0)
            {
                if (minStart == -1)
                {
                    minStart = start;
                }
                else if (start < minStart)
                {
                    minStart = start;
                }
            }
        }

        if (minStart < 0)
        {
            return null;
        }

        return src.Substring(minStart + 1);
    }

    /// <summary>
    /// DEL is matched as a whole string; if it is absent, src is returned whole.
    /// </summary>
    public static string getLeft(string src, string DEL)
    {
        // DEL 단위로 찾는다.
        int start = src.IndexOf(DEL);
        if (start < 0)
        {
            return src;
        }

        return src.Substring(0, start);
    }

    /// <summary>
    /// Skips the full length of DEL; gives null, not src, when DEL is absent.
    /// </summary>
    public static string getRight(string src, string DEL)
    {
        // DEL 단위로 찾는다.
        int start = src.IndexOf(DEL);
        if (start < 0)
        {
            return null;
        }

        return src.Substring(start + DEL.Length);
    }

    /// <summary>
    /// Uses the same search as getStrValueFromLine with ";" as the end, but an absent name gives an
    /// empty string rather than null.
    /// </summary>
    public static string findStrValue(string varName, string src)
    {
        string varString = varName + "=";
        string delString = ";";
        int start = src.IndexOf(varString);
        if (start < 0)
        {
            return "";
        }

        start += varString.Length;
        int end = src.IndexOf(delString, start);
        if (end < 0)
        {
            end = src.Length;
        }

        return src.Substring(start, end - start);
    }

    public static string[] findStrArrayValue(string varName, string src)
    {
        string value = findStrValue(varName, src);
        if (string.IsNullOrEmpty(value))
        {
            return new string[0];
        }

        // Split keeps empty entries, so "1,,2" gives three items.
        return value.Split(',');
    }

    public static string getFirstPart(string src, string end)
    {
        int finish = src.IndexOf(end);

        if (finish < 0)
        {
            return src;
        }

        return src.Substring(0, finish);
    }

    /// <summary>
    /// Cuts at the last occurrence: "a/b/c", "/" gives "a/b".
    /// </summary>
    public static string getLastPart(string src, string end)
    {
        int finish = src.LastIndexOf(end);
        if (finish < 0)
        {
            return src;
        }

        return src.Substring(0, finish);
    }

    /// <summary>
    /// Gives -1 both for an absent name (its empty string fails to parse) and for malformed text.
    /// </summary>
    public static int findIntValue(string varName, string src)
    {
        string value = findStrValue(varName, src);
        int num = -1;

        try
        {
            num = int.Parse(value);
        }
        catch (FormatException)
        {
        }

        return num;
    }

    /// <summary>
    /// Items that fail to parse stay 0, so "n=3,x,5" with "n" gives {3, 0, 5}. An absent name
    /// yields an empty string, which splits into one item, so the result is {0}.
    /// </summary>
    public static int[] findIntArrayValue(string varName, string src)
    {
        string value = findStrValue(varName, src);
        if (value == null)
        {
            return new int[0];
        }

        string[] tok = value.Split(',');

        int[] nums = new int[tok.Length];
        for (int i = 0; i < nums.Length; i++)
        {
            nums[i] = 0;

            try
            {
                nums[i] = int.Parse(tok[i]);
            }
            catch (FormatException)
            {
            }
        }

        return nums;
    }

    /// <summary>
    /// Logs the source, the substitute and the result; all four "LINE" markers in src are replaced.
    /// </summary>
    public static void testReplaceAll()
    {
        string src = "LINEwhat is it?LINEit is a apple.LINElastLINE";
        string subst = "라인";

        string target = replaceAll(src, "LINE", subst);

        Debug.Log("a=" + src);
        Debug.Log("x=" + subst);
        Debug.Log("b=" + target);
    }

    /// <summary>
    /// Exercises the -1 and -2 sentinels. The first line logs 1, -1 and 3; the second logs -2,
    /// 13245 and -2. The third logs 11 (int.Parse accepts the trailing space), -2 for "a3 " and 4.
    /// </summary>
    public static void testgetValuesFromLine()
    {
        string[] src = {
            "a=1;c=3",
            "a=;b=13245;c=",
            " a=11 ; b=a3 ; c=4;  "
        };

        for (int j = 0; j < src.Length; j++)
        {
            Debug.Log("SRC=>" + src[j]);
            Debug.Log("\ta=>" + getIntValueFromLine(src[j], "a", ";"));
            Debug.Log("\tb=>" + getIntValueFromLine(src[j], "b", ";"));
            Debug.Log("\tc=>" + getIntValueFromLine(src[j], "c", ";"));
        }
    }

    public static bool isNullOrEmpty(string str)
    {
        if (string.IsNullOrEmpty(str)) return true;
        return false;
    }

    /// <summary>
    /// True if the string contains a letter of the Unicode category OtherLetter (Hangul, kana, CJK).
    /// </summary>
    public static bool isNotEnglish(string str)
    {
        if (str == null)
        {
            return false;
        }

        // Latin letters, accented Latin letters and digits fall in other Unicode categories, so
        // only OtherLetter characters make this true.
        for (int i = 0; i < str.Length; i++)
        {
            switch (char.GetUnicodeCategory(str[i]))
            {
                case System.Globalization.UnicodeCategory.OtherLetter:
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Delegates unchanged, so any OtherLetter text, such as kana or CJK ideographs, also counts.
    /// </summary>
    public static bool isKorean(string str)
    {
        return isNotEnglish(str);
    }

    /// <summary>
    /// True only when int.Parse accepts the text. Empty or malformed text gives false, while a
    /// number beyond the int range throws OverflowException.
    /// </summary>
    public static bool isNumber(string str)
    {
        if (str == null)
        {
            return false;
        }
        try
        {
            int.Parse(str);
        }
        catch (FormatException)
        {
            return false;
        }

        return true;
    }

    public static string getLeftMorXml(string ety, string mor1, string mor2, bool isFull)
    {
        return getLeftMorXml(ety, mor1, mor2, isFull, "^", "^");
    }

    /// <summary>
    /// Marks mor1 in ety with OPEN and CLOSE, searching case-sensitively first and then
    /// case-insensitively. mor2 is searched from mor1's position and bounds the returned left part
    /// unless isFull is set. For "bookcase", "book", "case" it gives "^book^case" with isFull and
    /// "^book^" without.
    /// </summary>
    public static string getLeftMorXml(string ety, string mor1, string mor2, bool isFull, string OPEN, string CLOSE)
    {
        int GI1 = ety.IndexOf(mor1);
        if (GI1 < 0)
        {
            GI1 = ety.ToLower().IndexOf(mor1.ToLower());
        }

        // When mor1 is absent, no markers are added. Without isFull the result is the text before
        // mor2, or mor1 itself if mor2 is absent too.
        if (GI1 < 0)
        {
            int GI2 = ety.IndexOf(mor2);

            if (GI2 < 0)
            {
                GI2 = ety.ToLower().IndexOf(mor2.ToLower());
            }

            if (GI2 < 0)
            {
                return (isFull) ? ety : mor1;
            }

            return (isFull) ? ety : ety.Substring(0, GI2);
        }
        else
        {
            int GI2 = ety.IndexOf(mor2, (GI1 < 0) ? 0 : GI1);
            if (GI2 < 0)
            {
                GI2 = ety.ToLower().IndexOf(mor2.ToLower(), GI1);
            }

            // When no mor2 follows mor1, keeps the text through mor1 with mor1 marked, plus the
            // rest when isFull is set.
            if (GI2 < 0)
            {
                return (isFull) ?
                  ety.Substring(0, GI1 + mor1.Length).Replace(mor1, OPEN + mor1 + CLOSE) + ety.Substring(GI1 + mor1.Length) :
                  ety.Substring(0, GI1 + mor1.Length).Replace(mor1, OPEN + mor1 + CLOSE);
            }

            string tempStr = (isFull) ?
              ety.Substring(0, GI2).Replace(mor1, OPEN + mor1 + CLOSE) + ety.Substring(GI2) :
              ety.Substring(0, GI2).Replace(mor1, OPEN + mor1 + CLOSE);

            // If mor1 was found only case-insensitively, Replace inserted nothing. The retry below
            // then lowercases ety and wraps the match, keeping mor1's own casing inside the
            // markers: "Bookcase", "book", "case" gives "^book^".
            if (tempStr.IndexOf(OPEN) >= 0) // ETY에 mor1이 있는지를 체크
            {
                return tempStr;
            }

            tempStr = (isFull) ?
              ety.ToLower().Substring(0, GI2).Replace(mor1.ToLower(), OPEN + mor1 + CLOSE) + ety.ToLower().Substring(GI2) :
              ety.ToLower().Substring(0, GI2).Replace(mor1.ToLower(), OPEN + mor1 + CLOSE);

            return tempStr;
        }
    }

    public static string getRightMorXml(string ety, string mor1, string mor2, bool isFull)
    {
        return getRightMorXml(ety, mor1, mor2, isFull, "^", "^");
    }

    /// <summary>
    /// The counterpart of getLeftMorXml for mor2: it marks each occurrence of mor2 from its first
    /// match onward. For "bookcase", "book", "case" it gives "book^case^" with isFull and "^case^"
    /// without. Replace is case-sensitive and there is no lowercase retry, so a mor2 found only
    /// case-insensitively comes back unmarked.
    /// </summary>
    public static string getRightMorXml(string ety, string mor1, string mor2, bool isFull, string OPEN, string CLOSE)
    {
        int GI1 = ety.IndexOf(mor1);
        if (GI1 < 0)
        {
            GI1 = ety.ToLower().IndexOf(mor1.ToLower());
        }

        if (GI1 < 0)
        {
            int GI2 = ety.IndexOf(mor2);

            if (GI2 < 0)
            {
                GI2 = ety.ToLower().IndexOf(mor2.ToLower());
            }

            if (GI2 < 0)
            {
                return (isFull) ? ety : mor2;
            }

            return (isFull) ?
              ety.Substring(0, GI2) + ety.Substring(GI2).Replace(mor2, OPEN + mor2 + CLOSE) :
              ety.Substring(GI2).Replace(mor2, OPEN + mor2 + CLOSE);
        }
        else
        {
            int GI2 = ety.IndexOf(mor2, (GI1 < 0) ? 0 : GI1);
            if (GI2 < 0)
            {
                GI2 = ety.ToLower().IndexOf(mor2.ToLower(), (GI1 < 0) ? 0 : GI1);
            }

            // When no mor2 follows mor1, returns ety unchanged with isFull, or otherwise the text
            // after mor1, with no markers.
            if (GI2 < 0)
            {
                return (isFull) ?
                  ety.Substring(0, GI1 + mor1.Length) + ety.Substring(GI1 + mor1.Length) :
                  ety.Substring(GI1 + mor1.Length);
            }

            return (isFull) ?
              ety.Substring(0, GI2) + ety.Substring(GI2).Replace(mor2, OPEN + mor2 + CLOSE) :
              ety.Substring(GI2).Replace(mor2, OPEN + mor2 + CLOSE);
        }
    }

    /// <summary>
    /// Keeps a URL from CONTENTS_DIR onward, dropping any prefix, or prepends "/CONTENTS/" when it
    /// is absent. So "abc/CONTENTS/a.png" gives "/CONTENTS/a.png" and "img/a.png" gives
    /// "/CONTENTS/img/a.png"; null stays null.
    /// </summary>
    public static string forService(string url)
    {
        if (url == null)
        {
            return null;
        }

        int start = url.IndexOf(CONTENTS_DIR);
        if (start < 0)
        {
            return CONTENTS_DIR + "/" + url;
        }

        return url.Substring(start);
    }

    /// <summary>
    /// Two nulls are equal; a null and a string are not.
    /// </summary>
    public static bool equals(string str1, string str2)
    {
        return (str1 == null && str2 == null) || str1 != null && str1.Equals(str2);
    }

    /// <summary>
    /// Two empty values are equal; otherwise both must hold the same number.
    /// </summary>
    public static bool equals(int? str1, int? str2)
    {
        return (!str1.HasValue && !str2.HasValue) || str1.HasValue && str1.Equals(str2);
    }
}
