/*
 * Groups the per-line layout settings for text: a line width, a line gap and a horizontal
 * alignment, all changeable after construction. Nothing is checked, so a null alignment or a
 * negative width is stored as given.
 */
namespace Libs {
	public class TextLineOptions {
		private int width;
		private float lineGap;
		private TextHalign textHalign;

        public TextLineOptions(int width, float lineGap, TextHalign textHalign)
		{
			this.width = width;
			this.lineGap = lineGap;
			this.textHalign = textHalign;
		}

		public int getWidth()
		{
			return width;
		}

		public void setWidth(int width)
		{
			this.width = width;
		}

		public float getLineGap()
		{
			return lineGap;
		}

		public void setLineGap(float lineGap)
		{
			this.lineGap = lineGap;
		}

		public TextHalign getTextHalign()
		{
			return textHalign;
		}

		public void setTextHalign(TextHalign textHalign)
		{
			this.textHalign = textHalign;
		}
	}
}
