using System.Collections.Generic;

/// <summary>
/// Cuts text into display lines at blanks. Null text gives a null list.
/// </summary>
public class StringCutter {

	/// <summary>
	/// One line when the text fits in max characters; otherwise two, cut at the blank nearest the
	/// middle (or at the middle when there is none), e.g. ("aaa bbb ccc", 5) gives "aaa" and
	/// "bbb ccc". Either half may still be longer than max.
	/// </summary>
	public static List<string> cutInHalfIfLong(string text, int max) {
		if (text == null) {
			return null;
		}
		List<string> lines = new List<string>();
		text = text.Trim();
		if (text.Length <= max) {
			lines.Add(text);
			return lines;
		}
		int pos = StringUtils.GetMiddlePos(text, new char[] { ' ' });
		lines.Add(text.Substring(0, pos).Trim());
		lines.Add(text.Substring(pos).Trim());
		return lines;
	}

	/// <summary>
	/// Wraps the text into lines of at most max characters, breaking at blanks; a line break in
	/// the text always starts a new line. A word longer than max is split once (StringLines).
	/// </summary>
	public static List<string> splits(string text, int max) {
		if (text == null) {
			return null;
		}
		List<string> lines = new List<string>();
		foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n')) {
			StringLines stringLines = new StringLines(max, " ", true);
			foreach (string word in paragraph.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) {
				stringLines.add(word);
			}
			foreach (string line in stringLines.getLines()) {
				lines.Add(line.Trim());
			}
		}
		return lines;
	}
}
