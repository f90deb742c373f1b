/*
 * Places a text at integer x and y coordinates; the one-argument constructor leaves both at zero,
 * which isValidXY treats as no position given.
 */
using System;

    public class Label
    {
        private String text;
        private int x;
        private int y;

        public String getText()
        {
            return text;
        }

        public void setText(String text)
        {
            this.text = text;
        }

        public int getX()
        {
            return x;
        }

        public void setX(int x)
        {
            this.x = x;
        }

        public int getY()
        {
            return y;
        }

        public void setY(int y)
        {
            this.y = y;
        }

        public Label(String text) :
            this(text, 0, 0)
        {
        }

        /// <summary>
        /// True when either coordinate is nonzero, so (0,5) passes while (0,0) fails even if the
        /// label really sits at the origin.
        /// </summary>
        public bool isValidXY()
        {
            return ((x != 0) || (y != 0));
        }

        public Label(String text, int x, int y)
        {
            this.text = text;
            this.x = x;
            this.y = y;
        }

        public override String ToString()
        {
            return "Label [text=" + text +
               ", x=" + x + ", y=" + y + "]";
        }

        /// <summary>
        /// Only the text decides validity; coordinates play no part.
        /// </summary>
        public bool isValid()
        {
            return text != null;
        }

        public Label clone()
        {
            return new Label(text, x, y);
        }
    };
