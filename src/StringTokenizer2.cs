/*
 * Walks a string from a cursor, returning pieces that end at each occurrence of a delimiter,
 * keeping the delimiter unless delIncluding is false. The fields cur and ended are shared by every
 * reading method. Once the cursor passes the end, one final empty token is returned, then null.
 */
using System;


public class StringTokenizer2
{
    private bool delIncluding = true;
    private string src;
    private string del;
	private int cur;
	private bool ended;

    public StringTokenizer2(string src, string del)
		: this(src, del, true) { }

    public StringTokenizer2(string src, string del, bool delIncluding)
    {
        this.src = src;
        this.del = del;
		cur = 0;
        this.delIncluding = delIncluding;
    }

	public bool hasMoreTokens()
	{
        if (cur >= src.Length)
        {
			if (!ended)
            {
				return true;
            }
			else
            {
				return false;
            }
        }
		return true;
	}

	/// <summary>
	/// Example with "a," and delimiter ",": the first call returns "a," and leaves cur at the end.
	/// hasMoreTokens stays true, so the next call returns "", and the call after that returns null.
	/// </summary>
	public string nextTokenFull()
	{
		if (cur >= src.Length)
		{
            if (!ended)
            {
                ended = true;
                return "";
            }
            return null;
		}
        if (del.Equals(""))
        {
            cur = src.Length;
            ended = true;
            return src;
        }

        int idx;
        idx = src.IndexOf(del, cur);
        if (idx < 0) {
            idx = src.Length;
            ended = true; 
        }


        int oldCur = cur;
        // With no delimiter left, idx is the length, so cur moves past the end and apIdx below is
        // clamped.
        cur = idx + del.Length;
		if (delIncluding)
		{
            int apIdx = idx + del.Length;
            if (apIdx > src.Length)
            {
                apIdx = src.Length;
            }
            return src.Substring(oldCur, apIdx - oldCur);
		}
		else
		{
            return src.Substring(oldCur, idx - oldCur);
		}
	}

    
	/// <summary>
	/// Drops the token's last character only while more tokens remain.
	/// </summary>
	public string nextToken()
	{
        string aa = nextTokenFull();
        if (aa != null && aa.Length >= 1)
		{
			if (hasMoreTokens())
			{
				return aa.Substring(0, aa.Length - 1);
			}
			else
			{
				return aa.Substring(0, aa.Length);
			}
		}
		else
		{
            return aa;
		}
	}

    public string nextTokenToLast()
    {
        if (cur >= src.Length)
        {
            if (!ended)
            {
				ended = true;
                return "";
            }
            return null;
        }
        return src.Substring(cur);
    }

    /// <summary>
    /// Counts without moving the cursor: one plus the delimiter occurrences from cur, so "a,b,c"
    /// gives 3.
    /// </summary>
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

        int ret = 1;
        int cur = this.cur; 
        while (true)
        {
            cur = src.IndexOf(del, cur);
            if (cur < 0)
            {
                break;
            }
            cur += del.Length;
            ret++;
        }
        return ret;
    }
}
