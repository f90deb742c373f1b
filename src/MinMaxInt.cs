/*
 * Holds an integer range with optional lower and upper bounds, read from text such as "3~7", "5"
 * or "~5" and written back in the same form by toLine. setValues keeps min at or below max
 * whenever both bounds are present.
 */
using System;
using UnityEngine;

public class MinMaxInt
    {
        int? min;
        int? max;
        public const String TO = "~";

        public MinMaxInt(int min) :
            this(min, min)
        {
        }

        public MinMaxInt(int? min, int? max)
        {
            setValues(min, max);
        }

        public MinMaxInt(String str)
        {
            if (str != null)
            {
                str = str.Trim();
            }
            // Null or blank text gives an empty range, for which isValid is false and toLine
            // returns null.
            if (str == null || str.Equals(""))
            {
                setValues(null, null);
            }
            else
            {
                int i1 = str.IndexOf(TO);
                // Without "~", one number sets both bounds, so "5" becomes min 5, max 5; text that
                // is not a number leaves both null.
                if (i1 < 0)
                {
                    int? value = DorlebexTagFunc.getInteger(str);
                    setValues(value, value);
                }
                else
                {
                    // A second "~" makes the text invalid; with one, each side is parsed on its
                    // own and an empty side stays null, so "~5" gives min null, max 5.
                    int i2 = str.IndexOf(TO, i1 + TO.Length);
                    if (i2 < 0)
                    {
                        setValues(DorlebexTagFunc.getInteger(str.Substring(0, i1)), 
                            DorlebexTagFunc.getInteger(str.Substring(i1 + TO.Length)));
                    }
                    else
                    {
                        throw new ArgumentException("Invalid ImageSize \""+str+"\"");
                    }
                }
            }
        }

        public void setValues(int? min, int? max)
        {
            if (min != null && max != null)
            {
                // Reversed bounds are swapped, so (7, 3) is stored as min 3, max 7.
                if (min > max)
                {
                    int? t = min;
                    min = max;
                    max = t;
                }
            }
            this.min = min;
            this.max = max;
        }

        public int? getMin()
        {
            return min;
        }

        public int? getMax()
        {
            return max;
        }

        public override String ToString()
        {

            return "min=" + min + ", max=" + max;
        }

        public bool isValid()
        {
            return (min != null || max != null);
        }

        public String toLine()
        {
            if (min == null && max == null)
            {
                return null;
            }
            // Equal bounds print as one number; otherwise "~" is written between whichever bounds
            // exist, giving "3~7", "~5" or "3~".
            if (min != null && max != null && min == max)
            {
                return min.ToString();
            }
            String str = "";
            if (min != null)
            {
                str += min;
            }
            str += TO;
            if (max != null)
            {
                str += max;
            }
            return str;
        }

        public MinMaxInt clone()
        {
            return new MinMaxInt(this.min, this.max);
        }
    }
