/*
 * Joins non-empty strings with a fixed delimiter in one StringBuilder, skipping values in an
 * optional ignore list; clean resets it for reuse.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class AddedString
{
    string del;
    List<string> ignores = null;
    StringBuilder sb = new StringBuilder();
    bool empty = true;

    public AddedString(string del)
    {
        this.del = del;
    }

    public void setIgnores(List<string> ignores)
    {
        // Keeps the given list itself rather than a copy, so later changes to it affect filtering.
        this.ignores = ignores;
    }

    public void setIgnores(params string[] ignores)
    {
        List<string> list = new List<string>(ignores.Length);
        foreach (String s in ignores)
            list.Add(s);
        setIgnores(list);
    }

    /// <summary>
    /// Null and empty strings add nothing, and the delimiter goes only between pieces: with ", ",
    /// appending "a", "", "b" yields "a, b".
    /// </summary>
    public AddedString append(String str)
    {
        if (!string.IsNullOrEmpty(str))
        {
            if (ignores != null && ignores.Contains(str))
                return this;
            if (empty)
            {
                sb.Append(str);
                empty = false;
            }
            else
            {
                sb.Append(del).Append(str);
            }
        }

        return this;
    }

    public AddedString append(object obj)
    {
        return append(obj.ToString());
    }

    /// <summary>
    /// A null value formats as an empty string, so it is skipped like empty input.
    /// </summary>
    public AddedString append(int? iii)
    {
        return append(iii.ToString());
    }

    public AddedString append(int n)
    {
        return append(n.ToString());
    }

    public AddedString append(bool b)
    {
        return append(b.ToString());
    }

    public bool isEmpty()
    {
        return empty;
    }

    public AddedString clean()
    {
        sb = new StringBuilder();
        empty = true;
        return this;
    }

    public String toString()
    {
        return sb.ToString();
    }
}
