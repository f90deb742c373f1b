/*
 * Packs strings into lines no longer than a limit: each new string is joined onto the last line
 * with the delimiter when it fits, and otherwise starts a new line. add and addAll feed
 * addInternal, which may split an oversized string when overloading is enabled. The lines list is
 * the only state, and every member reads or changes it.
 */
using System.Collections.Generic;

public class StringLines
{
    private List<string> lines = new List<string>();
    private int maxSizePerLine;
    private string delimiter;
    private bool canOverload;

    public StringLines(int maxSizePerLine, string delimiter)
    : this(maxSizePerLine, delimiter, false) { }

    public StringLines(int maxSizePerLine, string delimiter, bool canOverload)
    {
        this.maxSizePerLine = maxSizePerLine;
        this.delimiter = delimiter;
        this.canOverload = canOverload;
    }

    public void clear()
    {
        lines.Clear();
    }

    public List<string> getLines()
    {
        return lines;
    }

    /// <summary>
    /// Only called from add, and only after a line already exists.
    /// </summary>
    private void replaceLast(string newLast)
    {
        lines.RemoveAt(lines.Count - 1);
        lines.Add(newLast);
    }
    private void addInternal(string str, int idx)
    {
        lines.Add(str.Substring(0, idx));
        lines.Add(str.Substring(idx));
    }
    /// <summary>
    /// With canOverload, a string longer than the limit is cut once, at the last '(' within its
    /// first maxSizePerLine characters, else the last '-', else the last '&amp;', else at the limit
    /// itself. For example, a limit of 10 and "abcd(efghijkl" give "abcd" and "(efghijkl". A mark
    /// at index 0 is ignored.
    /// </summary>
    private void addInternal(string str)
    {
        if (canOverload && str.Length > maxSizePerLine)
        {
            string str2 = str.Substring(0, maxSizePerLine);
            int lastIdx = str2.LastIndexOf("(");
            if (lastIdx > 0)
            {
                addInternal(str, lastIdx);
                return;
            }
            lastIdx = str2.LastIndexOf("-");
            if (lastIdx > 0)
            {
                addInternal(str, lastIdx);
                return;
            }
            lastIdx = str2.LastIndexOf("&");
            if (lastIdx > 0)
            {
                addInternal(str, lastIdx);
                return;
            }
            addInternal(str, maxSizePerLine);
            return;
        }
        lines.Add(str);
    }
    public StringLines add(string str)
    {
        if (str == null)
        {
            return this;
        }
        if (lines.Count == 0)
        {
            addInternal(str);
        }
        else
        {
            string last = lines[lines.Count - 1];
            if (last != null)
            {
                // Example: last line "ab", delimiter ", ", str "cd" and limit 6 give 2+2+2 = 6,
                // which fits, so the line becomes "ab, cd".
                if (last.Length + delimiter.Length + str.Length <= maxSizePerLine)
                {
                    replaceLast(last + delimiter + str);
                }
                else
                {
                    // When it does not fit, the delimiter stays at the end of the old line and str
                    // starts a fresh line.
                    replaceLast(last + delimiter);
                    addInternal(str);
                }
            }
        }
        return this;
    }
    public StringLines addAll(List<string> strings)
    {
        if (strings == null || strings.Count == 0)
        {
            return this;
        }
        foreach (string str in strings)
        {
            add(str);
        }
        return this;
    }
    public string get(int i)
    {
        if (i < 0 || i >= lines.Count)
        {
            return null;
        }
        return lines[i];
    }
    public int size()
    {
        return lines.Count;
    }
    public string toString()
    {
        if (lines == null)
        {
            return null;
        }
        return lines.ToString();
    }
}
