/*
 * Holds a message text with an optional title; only the text is required for isValid, and clone
 * returns a new instance with both strings.
 */
using System;

    public class TextTitle
    {
        private String text;
        private String title;

        public String getText()
        {
            return text;
        }

        public void setText(String text)
        {
            this.text = text;
        }

        public String getTitle()
        {
            return title;
        }

        public void setTitle(String title)
        {
            this.title = title;
        }

        /// <summary>
        /// Leaves the title null when only text is given.
        /// </summary>
        public TextTitle(String text) :
            this(text, null)
        {
        }

        public TextTitle(String text, String title)
        {
            this.text = text;
            this.title = title;
        }

        /// <summary>
        /// A TextTitle with a title but no text still counts as invalid.
        /// </summary>
        public bool isValid()
        {
            return text != null;
        }

        public override String ToString()
        {
            return "TextTitle [text=" + text +
               ", title=" + title + "]";
        }

        public TextTitle clone()
        {
            return new TextTitle(text, title);
        }
    }
