/*
 * Carries one space-separated word with its rendered width and that width plus one space.
 * Line-wrapping code adds up widthNext for words that are followed by a space.
 */
namespace Libs {
	/// <summary>
	/// スペースで区切られた一文字列を意味するトークン 文字列と文字列長と文字列長に文字列の幅を足したものを保持する
	/// </summary>
	public class StringToken {
		private string str;
		private int width;
		private int widthNext;

		public StringToken(string str, int width, int widthNext)
		{
			this.str = str;
			this.width = width;
			this.widthNext = widthNext;
		}

		public string getString()
		{
			return str;
		}

		public int getWidth()
		{
			return width;
		}

		public int getWidthNext()
		{
			return widthNext;
		}

		public string toString()
		{
			return "[string=" + str + ", width=" + width + ", widthNext=" + widthNext + "]";
		}
	}
}
