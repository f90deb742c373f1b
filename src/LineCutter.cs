using System.Collections.Generic;

/// <summary>
/// Wraps a text into at most maxLines lines of maxSizePerLine characters, breaking at blanks
/// (StringLines); when the text needs more lines, the last kept line ends in "...".
/// </summary>
public class LineCutter {
	private List<string> lines = new List<string>();

	public LineCutter(string text, int maxSizePerLine, int maxLines) {
		List<string> all = StringCutter.splits(text, maxSizePerLine);
		for (int i = 0; i < all.Count && i < maxLines; i++) {
			lines.Add(all[i]);
		}
		if (all.Count > maxLines) {
			lines[maxLines - 1] = lines[maxLines - 1] + "...";
		}
	}

	public List<string> getLines() {
		return lines;
	}
}
