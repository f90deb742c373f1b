/*
 * Stores a non-negative magnitude with a flag telling whether a leading "+" was given, read from
 * text such as "+5" or "-5".
 */
using System;

    public class PlusInt
    {
        private int value = 0;
        private bool hasPlus;

        public PlusInt(int value, bool plus)
        {
            // The sign of the number is dropped, so PlusInt(-3, true) stores value 3 with the flag
            // set.
            this.value = Math.Abs(value);
            hasPlus = plus;
        }

        public PlusInt(int value) :
            this(value, false)
        {
        }

        public PlusInt(String str)
        {
            if (str != null)
            {
                str = str.Trim();
            }
            // "+5" sets the flag and value 5; "-5" and "5" both leave it false with value 5, and
            // text that is not a number gives 0.
            if (str != null && str.StartsWith("+"))
            {
                hasPlus = true;
                str = str.Substring(1);
            }
            else if (str != null && str.StartsWith("-"))
            {
                hasPlus = false;
                str = str.Substring(1);
            }
            value = Math.Abs(getInt(str, 0));
        }

        /// <summary>
        /// Returns def when the text is not in integer format.
        /// </summary>
        public static int getInt(String str, int def)
        {
            try
            {
                return int.Parse(str);
            }
            catch (FormatException)
            {
            }
            return def;
        }

        public int getValue()
        {
            return value;
        }

        public bool HasPlus()
        {
            return hasPlus;
        }

        public PlusInt clone()
        {
            return new PlusInt(value, hasPlus);
        }
    }
