/*
 * Extracts values from markup text by plain substring search, with no real XML parsing. Every
 * public reader goes through one of two private helpers: getInside returns the text between an
 * open and a close string plus the index just past the close, and getProperty returns the next
 * double-quoted value after a name. The list readers call these again and again, passing each
 * returned position back as the next start index until a TagParseException ends the loop. Typed
 * readers convert the found text, and their overloads that take a default value turn a
 * TagParseException into that default.
 */
using System;
using System.Collections.Generic;
using UnityEngine;								

public class TagUtils {
	private const string CDDATA_START = "<![CDATA[";
	private const string CDDATA_END = "]]>";

	/// <summary>
	/// Pairs an extracted value with the index where the next search should begin; the list readers
	/// rely on that index to move forward.
	/// </summary>
	private class PropertyPos {
		private string property;
		private int pos;

		public string getProperty() {
			return property;
		}

		public int getPos() {
			return pos;
		}

		public PropertyPos(string property, int pos) {
			this.property = property;
			this.pos = pos;
		}

		private void setProperty(string property) {
			this.property = property;
		}
	}

	public static List<string> getInsideList(string src, JTag tagName) {
		return getInsideList(src, "<" + tagName + ">", "</" + tagName + ">");
	}

	public static List<string> getInsideList(string src, string openString, string closeString) {
		int startIdx = 0;
		List<string> retList = new List<string>();

		try {
			// The loop ends only when getInside throws, so a missing open or close string ends the
			// list rather than failing. For example, "<a>1</a><a>2</a>" with "<a>" and "</a>"
			// yields ["1","2"] by reading from 0 and then 8, and the third search, from 16,
			// throws.
			while (true) {
				PropertyPos p = getInside(src, openString, closeString, startIdx);
				if (p == null) {
					break;
				}
				retList.Add(p.getProperty());
				startIdx = p.getPos();
			}
		} catch (TagParseException) {
		}
		return retList;
	}

	public static string getInside(string src, JTag tagName) {
		string value = getInside(src, "<" + tagName + ">", "</" + tagName + ">");
		if (value != null) {
			value = value.Trim();
			// Strips a CDATA wrapper only when it encloses the whole trimmed value:
			// "<![CDATA[x]]>" has length 13, so Substring(9, 13 - 3 - 9) gives "x".
			if (value.StartsWith(CDDATA_START) && value.EndsWith(CDDATA_END)) {
				value = value.Substring(CDDATA_START.Length, value.Length - CDDATA_END.Length - CDDATA_START.Length);
			}
		}
		return value;
	}

	public static string getInsideString(string src, JTag tagName, string defValue) {
		try {
			return getInside(src, tagName);
		} catch (TagParseException) {
			return defValue;
		}
	}

	public static bool getInsideBoolean(string src, JTag tagName) {
		string value = getInside(src, "<" + tagName + ">", "</" + tagName + ">"); ;
		if (value != null) {
			value = value.ToLower().Trim();
			
		}
		
		// Any text other than true, t, yes or y, compared after lower-casing and trimming, reads
		// as false; a missing tag still throws from getInside.
		return value != null && (value.Equals("true") || value.Equals("t") || value.Equals("yes") || value.Equals("y"));
	}

	public static bool getInsideBoolean(string src, JTag tagName, bool defValue) {
		try {
			return getInsideBoolean(src, tagName);
		} catch (TagParseException) {
			return defValue;
		}
	}

	public static int getInsideInt(string src, JTag tagName, int defValue) {
		try {
			return getInsideInt(src, tagName);
		} catch (TagParseException) {
			return defValue;
		}
	}

	public static int getInsideInt(string src, JTag tagName) {
		string value = getInside(src, "<" + tagName + ">", "</" + tagName + ">");
		try {
			return int.Parse(value);
		} catch (FormatException) {
			throw new TagParseException("[" + tagName.getTagName() + "]'s data[" + value + "] is not a number.");
		}
	}

	/// <summary>
	/// Unlike the other JTag readers, this one never throws TagParseException: a missing tag, a
	/// null source or an unparsable number all yield defvalue. Parsing uses the invariant culture,
	/// so "1.5" is read the same way under every locale.
	/// </summary>
	public static float getInsideFloat(string src, JTag tagName, float defvalue) {
		try {
			string value = getInside(src, "<" + tagName + ">", "</" + tagName + ">");
			
			if (value == null) {
				return defvalue;
			}

			try {
				return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
			} catch (FormatException) {
				return defvalue;
			}
		} catch (TagParseException) {
			return defvalue;
		}
	}

	public static DateTime getInsideDate(string src, JTag tagName) {
		string value = getInside(src, "<" + tagName + ">", "</" + tagName + ">");
		try {
			return DateTime.Parse(value);
		} catch (FormatException) {
			throw new TagParseException("[" + tagName.getTagName() + "]'s data[" + value + "] is not a valid date.");
		}
	}

	public static int getInsideInt(string src, string openString, string closeString) {
		string value = getInside(src, openString, closeString);
		try {
			return int.Parse(value);
		} catch (FormatException) {
			throw new TagParseException("[" + value + "] is not a number between [" + openString + "], [" + closeString + "].");
		}
	}

	/// <summary>
	/// Returns defvalue only when src or a delimiter is null; a missing delimiter or non-numeric
	/// text throws TagParseException.
	/// </summary>
	public static float getInsideFloat(string src, string openString, string closeString, float defvalue) {
		string value = getInside(src, openString, closeString);
		if (value == null) {
			return defvalue;
		}
		try {
			return float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
		} catch (FormatException) {
			throw new TagParseException("[" + value + "] is not a float between [" + openString + "], [" + closeString + "].");
		}
	}

	public static string getInside(string src, string openString, string closeString) {
		PropertyPos property = getInside(src, openString, closeString, 0);
		if (property == null) {
			return null;
		}
		return property.getProperty();
	}

	/// <summary>
	/// Null arguments give null rather than an exception. The close string is searched from just
	/// after the open string, so the two cannot overlap; for "&lt;a&gt;1&lt;/a&gt;" read from 0,
	/// the open is at 0, the close at 4, the value is "1" and the returned position is 8.
	/// </summary>
	private static PropertyPos getInside(string src, string openString, string closeString, int beginIdx) {
		if (src == null || openString == null || closeString == null) {
			return null;
		}
		int openIdx = src.IndexOf(openString, beginIdx);
		if (openIdx < 0) {
			throw new TagParseException("Cannnot Found [" + openString + "] at beginIdx=" + beginIdx);
		}
		int _closeIdx = openIdx + openString.Length;
		int closeIdx = src.IndexOf(closeString, _closeIdx);
		if (closeIdx < 0) {
			throw new TagParseException("Cannnot Found [" + closeString + "] at beginIdx=" + _closeIdx);
		}
		openIdx += openString.Length;
		return new PropertyPos(src.Substring(openIdx, closeIdx - openIdx), closeIdx + closeString.Length);
	}

	public static List<string> getProperties(string src, string propertyName) {
		int startIdx = 0;
		List<string> retList = new List<string>();
		try {
			while (true) {
				PropertyPos p = getProperty(src, propertyName, startIdx);
				if (p == null) {
					break;
				}
				retList.Add(p.getProperty());
				startIdx = p.getPos();
			}
		} catch (TagParseException) {
		}
		return retList;
	}

	public static string getProperty(string src, string propertyName) {
		PropertyPos p = getProperty(src, propertyName, 0);
		if (p == null) {
			return null;
		}
		return p.getProperty();
	}

	/// <summary>
	/// The returned position is the index of the closing quote itself, and the next search starts
	/// from there. For 'id="5" id="7"' and "id", the value is "5" between quotes at 3 and 5, and
	/// the next search from 5 finds the second id.
	/// </summary>
	private static PropertyPos getProperty(string src, string propertyName, int beginIdx) {
		if (src == null) {
			return null;
		}
		int idx = src.IndexOf(propertyName, beginIdx);
		if (idx < 0) {
			throw new TagParseException("Cannnot Found Property[" + propertyName + "] at beginIdx=" + beginIdx);
		}
		int valueStartIdx = src.IndexOf("\"", idx + propertyName.Length);
		if (valueStartIdx < 0) {
			throw new TagParseException("Cannnot Found Property's [Open Apostrophe] at beginIdx=" + beginIdx);
		}
		int valueEndIdx = src.IndexOf("\"", valueStartIdx + 1);
		if (valueEndIdx < 0) {
			throw new TagParseException("Cannnot Found Property's [Close Apostrophe] at beginIdx=" + beginIdx);
		}
		return new PropertyPos(src.Substring(valueStartIdx + 1, valueEndIdx - valueStartIdx - 1), valueEndIdx);
	}

	/// <summary>
	/// Logs the result of parsing a fixed date string through Unity's Debug.Log, or the stack trace
	/// if ParseExact rejects it.
	/// </summary>
	public static void main(string[] args) {
		string src = "2014-01-23 00:00:00";
		try {
			Debug.Log(System.DateTime.ParseExact(src, "yyyy-MM-dd hh:mm:ss", null));
		} catch (System.FormatException e) {
			Debug.Log(e.StackTrace);
		}
	}
}
