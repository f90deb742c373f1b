/*
 * Static helpers that read attribute text leniently, so missing or malformed input gives null or
 * false instead of an exception.
 */
using System;

class DorlebexTagFunc
{
	public static int? getInteger(String str)
	{
	    if (str == null || str.Equals(""))
	    {
	        return null;
	    }
	    // Trimming lets " 42 " parse as 42; text of only spaces trims to empty and ends in the
	    // FormatException branch, giving null.
	    str = str.Trim();
        try
        {
            return int.Parse(str);
        }
        catch(FormatException)
        {
            return null;
        }
        catch(OverflowException)
        {
            return null;
        }
	}

	public static bool getBoolean(String str)
	{
	    if (str != null)
	    {
	        // Case and surrounding spaces are ignored, so " T " and "True" give true; any other
	        // value, including null, gives false.
	        str = str.Trim().ToLower();
	    }
	    if (str == null || (!str.Equals("true") && !str.Equals("t")))
	    {
	        return false;
	    }
	    return true;
	}
}
