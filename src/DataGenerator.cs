/*
 * Base for generators that each render one lesson section as text. A subclass supplies
 * toGenInternal, and the result is cached in genstring. Helpers read page ids from that text and
 * replace the next and skip-to placeholders with real page ids when sections are joined. The class
 * also holds small coordinate and string helpers.
 */
using System;

using System.Text.RegularExpressions;

public abstract class DataGenerator {
    public const string lineSeparator = "\r\n";

    protected string genstring;
    protected string skipto_pageid;

    public abstract string toGenInternal();

    /// <summary>
    /// Returns the text between the first "[" and the next "]", relying on page ids appearing in
    /// brackets in the generated text. Returns null when there is no such pair.
    /// </summary>
    public string getFirstPageid() {
        int begin = getGenstring().IndexOf("[");
        int end = getGenstring().IndexOf("]", begin + 1);
        if (begin >= 0 && end >= 0) {
            return getGenstring().Substring(begin + 1, end - (begin + 1));
        }
        return null;
    }

    /// <summary>
    /// Works like getFirstPageid but ends at "*]" and keeps the star, so "[entry.first.(ice)*]"
    /// gives "entry.first.(ice)*".
    /// </summary>
    public string findFirstSkiptoPageid() {
        if (getGenstring() != null) {
            int begin = getGenstring().IndexOf("[");
            int end = getGenstring().IndexOf("*]", begin + 1);
            if (begin >= 0 && end >= 0) {
                return getGenstring().Substring(begin + 1, end + 1 - (begin + 1));
            }
        }
        return null;
    }

    public string getSkiptoPageid() {
        return skipto_pageid;
    }

    public void setSkiptoPageid(string skipto_pageid) {
        this.skipto_pageid = skipto_pageid;
    }

    /// <summary>
    /// Generates the text once, on first use. By contrast, toGen regenerates and overwrites the
    /// cache on every call.
    /// </summary>
    public string getGenstring() {
        if (genstring == null) {
            genstring = toGen();
        }
        return genstring;
    }

    public string toGen() {
        genstring = toGenInternal();
        return genstring;
    }

    /// <summary>
    /// A null argument leaves its placeholder in place. The cached text itself is not changed; a
    /// new string is returned.
    /// </summary>
    public string symbol2real(string next_pageid, string skipto_pageid) {
        string str = getGenstring();
        if (str == null) {
            return str;
        }
        if (next_pageid != null) {
            str = FlashXmlFunc.replaceAll(str, "$PAGEID_NEXT_SYMBOL$", next_pageid);
        }
        if (skipto_pageid != null) {
            str = FlashXmlFunc.replaceAll(str, "$PAGEID_SKIPTO_SYMBOL$", skipto_pageid);
        }
        return str;
    }

    public string toString() {
        return toGen();
    }

    protected DataGenerator() {}
    /// <summary>
    /// Scales from a 1280 by 720 layout to 1000 units using integer division, so getVx(640) and
    /// getVy(360) both give 500.
    /// </summary>
    public static int getVx(int x) {
        return x * 1000 / 1280;
    }

    public static int getVy(int y) {
        return y * 1000 / 720;
    }
    public bool isValid(string str) {
        return str != null && str.Trim() != "";
    }
    
    /// <summary>
    /// Drops everything except ASCII letters, digits and spaces, then turns spaces into underscores
    /// and lowercases the result, so "Hello, World!" gives "hello_world".
    /// </summary>
    public static string toEnglishOnlyFileName(string str) {
        str = Regex.Replace(str, "[^A-Z a-z0-9]", "");
        str = Regex.Replace(str, "[ ]", "_").ToLower();
        return str;
    }
}
