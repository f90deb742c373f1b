using System;
using System.Globalization;
using System.Text;

/// <summary>
/// String helpers. Null input gives null (or the default) rather than throwing. Where the logic is
/// the same, calls go on to PacketFunc and FlashXmlFunc.
/// </summary>
public static class StringUtils {

	/// <summary>
	/// Null, spaces only, or the text "null" count as blank (PacketFunc.isNullOrBlank).
	/// </summary>
	public static bool isNullOrBlank(string str) {
		return PacketFunc.isNullOrBlank(str);
	}

	public static bool isValid(string str) {
		return !isNullOrBlank(str);
	}

	public static int parseInt(string str, int def) {
		return PacketFunc.parseInt(str, def);
	}

	/// <summary>
	/// Parses the key's value; a null key gives def.
	/// </summary>
	public static int parseInt(MenuKey key, int def) {
		return parseInt(key != null ? key.getValue() : null, def);
	}

	/// <summary>
	/// Null or non-numeric text gives def, which may itself be null.
	/// </summary>
	public static int? parseInteger(string str, int? def) {
		int num;
		if (str != null && int.TryParse(str.Trim(), out num)) {
			return num;
		}
		return def;
	}

	public static float parseFloat(string str, float def) {
		return parseFlo(str, def);
	}

	/// <summary>
	/// Reads "1.5" with a dot whatever the machine's culture; null or non-numeric text gives def.
	/// </summary>
	public static float parseFlo(string str, float def) {
		float num;
		if (str != null && float.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out num)) {
			return num;
		}
		return def;
	}

	/// <summary>
	/// Value of one "name=value" entry in a line such as "x=10;y=20;". The name must start the
	/// line or follow the end string or a blank, so "x" does not match inside "smsx". The value
	/// runs to the next end string or to the end and is trimmed. Null when src is null or the
	/// name is absent.
	/// </summary>
	public static string getStrValueFromLine(string src, string var, string eq, string end) {
		if (src == null) {
			return null;
		}
		string varString = var + eq;
		int start = src.IndexOf(varString);
		while (start > 0 && !src.Substring(0, start).EndsWith(end) && !char.IsWhiteSpace(src[start - 1])) {
			start = src.IndexOf(varString, start + 1);
		}
		if (start < 0) {
			return null;
		}
		start += varString.Length;
		int stop = src.IndexOf(end, start);
		if (stop < 0) {
			stop = src.Length;
		}
		return src.Substring(start, stop - start).Trim();
	}

	/// <summary>
	/// Null when the name is absent or its value is not a whole number.
	/// </summary>
	public static int? getIntegerValueFromLine(string src, string var, string eq, string end) {
		return parseInteger(getStrValueFromLine(src, var, eq, end), null);
	}

	/// <summary>
	/// 0 when the name is absent or its value is not a whole number, so callers treat 0 as unset.
	/// </summary>
	public static int getIntValueFromLine(string src, string var, string eq, string end) {
		return parseInt(getStrValueFromLine(src, var, eq, end), 0);
	}

	public static float? getFloatValueFromLine(string src, string var, string eq, string end) {
		string value = getStrValueFromLine(src, var, eq, end);
		float num;
		if (value != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out num)) {
			return num;
		}
		return null;
	}

	/// <summary>
	/// Plain text, not a pattern (FlashXmlFunc.replaceAll); null stays null.
	/// </summary>
	public static string replaceAll(string src, string regex, string repl) {
		if (src == null) {
			return null;
		}
		return FlashXmlFunc.replaceAll(src, regex, repl);
	}

	/// <summary>
	/// Cuts a text longer than max to its first max characters and appends the ellipsis, e.g.
	/// ("abcdefghijk", 9, "...") gives "abcdefghi...".
	/// </summary>
	public static string Strimit(string str, int max, string ellipsis) {
		if (str == null || str.Length <= max) {
			return str;
		}
		return str.Substring(0, max) + ellipsis;
	}

	/// <summary>
	/// Trims and turns every run of blanks into one space, so "  a   b " gives "a b".
	/// </summary>
	public static string simplifyBlank(string str) {
		if (str == null) {
			return null;
		}
		return string.Join(" ", str.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// Line breaks become "&lt;br&gt;" for XML export; null gives an empty string.
	/// </summary>
	public static string text2brtext(string text) {
		if (text == null) {
			return "";
		}
		return text.Replace("\r\n", "<br>").Replace("\n", "<br>");
	}

	/// <summary>
	/// Escapes the XML special characters of user text (names, nicks) that is written into a
	/// request, e.g. "A&lt;B" becomes "A&amp;lt;B".
	/// </summary>
	public static string Adjustring(string str) {
		if (str == null) {
			return null;
		}
		return str.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&apos;");
	}

	/// <summary>
	/// Where to break a text in two: just after the delimiter nearest the middle, or the middle
	/// itself when no delimiter occurs. "Magic-Tree" with '-' gives 6 ("Magic-" and "Tree").
	/// </summary>
	public static int GetMiddlePos(string str, char[] delimiters) {
		int middle = str.Length / 2;
		int best = -1;
		for (int i = 0; i < str.Length; i++) {
			if (Array.IndexOf(delimiters, str[i]) >= 0 && (best < 0 || Math.Abs(i + 1 - middle) < Math.Abs(best - middle))) {
				best = i + 1;
			}
		}
		return best < 0 ? middle : best;
	}

	/// <summary>
	/// Text between each pair of marks gets a rich-text colour tag, e.g. ("a ^b^ c", '^', "#FFFF00")
	/// gives "a &lt;color=#FFFF00&gt;b&lt;/color&gt; c". An unpaired last mark is dropped; with a
	/// null colour the marks are only removed.
	/// </summary>
	public static string SetColorTag(this string text, char mark, string color) {
		if (text == null) {
			return null;
		}
		string[] parts = text.Split(mark);
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < parts.Length; i++) {
			if (i % 2 == 1 && i < parts.Length - 1 && color != null) {
				sb.Append("<color=" + color + ">" + parts[i] + "</color>");
			} else {
				sb.Append(parts[i]);
			}
		}
		return sb.ToString();
	}
}
