/*
 * Measures rendered text by loading it into one shared UI Text component and reading back the size
 * its ContentSizeFitter lays out. WidthBox is a plain holder for a total and an added width. Every
 * measurement overwrites the same Text, so each call leaves its font, size and spacing behind for
 * the next.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Libs
{
    using Font = UnityEngine.Font;
    
    public class WidthBox
    {
        
        private int totalWidth;
        private int addedWidth;
        
        public WidthBox() : this(0, 0)
        {
        }
        
        
        public WidthBox(int totalWidth, int addedWidth)
        {
            this.totalWidth = totalWidth;
            this.addedWidth = addedWidth;
        }
        
        public int getTotalWidth()
        {
            return totalWidth;
        }
        
        public void setTotalWidth(int totalWidth)
        {
            this.totalWidth = totalWidth;
        }
        
        public int getAddedWidth()
        {
            return addedWidth;
        }
        
        public void setAddedWidth(int addedWidth)
        {
            this.addedWidth = addedWidth;
        }
        
        public string toString()
        {
            return "totalWidth=" + totalWidth + ", addedWidth=" + addedWidth;
        }
    }

    public class StringWidthProviderObject : AppSingleton<StringWidthProviderObject>, StringWidthProvider
    {
        /// <summary>
        /// Text used only for measuring. It must carry a ContentSizeFitter, which every method
        /// fetches and drives.
        /// </summary>
        public Text Paint;
        public Font Defont;

        /// <summary>
        /// Fits both axes to the preferred size and lays out horizontally, so preferredWidth
        /// reflects this text. Line spacing is reset to 0, and a null font falls back to Defont.
        /// </summary>
        private void SetPaint(string text, int fontsize, Font font = null)
        {
            Paint.font = font == null ? Defont : font;
            Paint.fontSize = fontsize;
            Paint.lineSpacing = 0;
            Paint.text = text;

            var fitter = Paint.GetComponent<ContentSizeFitter>();
            fitter.horizontalFit = fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            fitter.SetLayoutHorizontal();
        }

        public int getStringWidth(string text, int fontsize)
        {
            // The size first goes through TagObject.getRealFontSize, unlike the overload that
            // takes a font.
            SetPaint(text, (int)TagObject.getRealFontSize(fontsize));
            // Rounded up so the width is never short, for example 41.2 becomes 42.
            return Mathf.CeilToInt(Paint.preferredWidth);
        }

        public int getStringWidth(string text, Font font, int fontsize)
        {
            SetPaint(text, fontsize, font);
            return Mathf.CeilToInt(Paint.preferredWidth);
        }
        
        /// <summary>
        /// Unlike SetPaint, this leaves the font as the previous call set it. A width of zero or
        /// less lets the text take its preferred width. A positive width fixes the box, so the text
        /// wraps and the height grows with the lines.
        /// </summary>
        public int getStringHeight(string text, int fontsize, float spacing, int width = 0)
        {
            Paint.fontSize = fontsize;
            Paint.lineSpacing = spacing;
            Paint.text = text;

            var fitter = Paint.GetComponent<ContentSizeFitter>();
            if (width <= 0)
            {
                fitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
                fitter.SetLayoutHorizontal();
            }
            else
            {
                fitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
                Paint.rectTransform.sizeDelta = new Vector2(width, 0);
            }
            fitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
            fitter.SetLayoutVertical();
            // Height is read from sizeDelta after the vertical layout pass and truncated to an
            // int.
            return (int)Paint.rectTransform.sizeDelta.y;
        }
    }
}
