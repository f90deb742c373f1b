/*
 * A mutable width and height pair with exact equality and a partial ordering. One size counts as
 * wider only if both its dimensions are at least as large and the two sizes differ.
 */
namespace Libs {
	public class WidthHeight {
		private float width;
		private float height;

		public float getWidth()
		{
			return width;
		}

		public void setWidth(float width)
		{
			this.width = width;
		}

		public float getHeight()
		{
			return height;
		}

		public void setHeight(float height)
		{
			this.height = height;
		}

		public WidthHeight(float width, float height)
		{
			this.width = width;
			this.height = height;
		}

		public bool equals(WidthHeight wh)
		{
			// A null argument throws NullReferenceException.
			return (width == wh.getWidth()) && (height == wh.getHeight());
		}

		public bool isWider(WidthHeight wh)
		{
			// Mixed sizes are neither wider nor narrower: 10x5 against 5x10 gives false for both.
			return !equals(wh) && (width >= wh.getWidth()) && (height >= wh.getHeight());
		}

		public bool isNarrower(WidthHeight wh)
		{
			return !equals(wh) && (width <= wh.getWidth()) && (height <= wh.getHeight());
		}
	}
}
