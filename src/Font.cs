/*
 * Holds a size and two colors. Shorter constructors chain into the three-argument one, supplying
 * size 100, color "white" and a second color equal to the first. A static parser returns a
 * fallback value instead of throwing.
 */
using System;
using UnityEngine;

public class Font
{
    public const int DEFAULT_SIZE = 100;
    public const String DEFAULT_COLOR = "white";

    int size;
    String color;
    String color2;

    public int getSize()
    {
        return size;
    }

    public void setSize(int size)
    {
        this.size = size;
    }

    public String getColor()
    {
        return color;
    }

    public void setColor(String color)
    {
        this.color = color;
    }

    public String getColor2()
    {
        return color2;
    }

    public void setColor2(String color2)
    {
        this.color2 = color2;
    }

    public Font() :
        this(DEFAULT_SIZE, DEFAULT_COLOR)
    {
    }

    public Font(int size) :
        this(size, DEFAULT_COLOR)
    {
    }

    /// <summary>
    /// Passing the color twice makes color2 match color when only one is given, so Font(20, "red")
    /// has both colors "red".
    /// </summary>
    public Font(int size, String color) :
        this(size, color, color)
    {
    }

    public Font(int size, String color, String color2)
    {
        this.size = size;
        this.color = color;
        this.color2 = color2;
    }

    /// <summary>
    /// Returns def when str is null, not an integer, or outside int range, e.g. getInteger("abc",
    /// 100) gives 100.
    /// </summary>
    public static int getInteger(String str, int def)
    {
        try
        {
            return int.Parse(str);
        }
        catch (FormatException)
        {
        }
        catch (OverflowException)
        {
        }
        catch (ArgumentNullException)
        {
        }
        return def;
    }

    public override String ToString()
    {
        return "Font [size=" + size +
               ", color=" + color + ", color2=" + color2 + "]";
    }

    /// <summary>
    /// Only a size above zero counts as valid.
    /// </summary>
    public bool isValid()
    {
        return size > 0;
    }

    public Font clone()
    {
        return new Font(this.size, this.color, this.color2);
    }

}
