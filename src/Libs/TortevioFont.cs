/*
 * Stores one drawable run of text with its color and integer position. TortevioString produces
 * these runs when it splits colored text.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Libs {
	public class TortevioFont {
		private string str;
		private Color jcolor;
		private int x = 0;
		private int y = 0;

		public TortevioFont(string str, Color jcolor, int x, int y)
		{
			this.str = str;
			this.jcolor = jcolor;
			this.x = x;
			this.y = y;
		}

		public static TortevioFont makeInstance(List<StringToken> list, Color color, int x, int y)
		{
			// Joins the token strings with single spaces, so tokens "a" and "bc" give "a bc", and
			// an empty list gives an empty string. The widths stored in the tokens are not carried
			// over.
			string s = "";
			for (int i = 0; i < list.Count; i++)
			{
				StringToken stringToken = list[i];
				s += (i == 0) ? stringToken.getString() : " " + stringToken.getString();
			}
			return new TortevioFont(s, color, x, y);
		}

		public string getString()
		{
			return str;
		}

		public string getStringTrim()
		{
			// A null string passes through as null rather than becoming empty.
			return (str != null) ? str.Trim() : str;
		}

		public Color getJColor()
		{
			return jcolor;
		}

		public int getX()
		{
			return x;
		}

		public int getY()
		{
			return y;
		}

		public void setString(string str)
		{
			this.str = str;
		}

		public void setColor(Color jcolor)
		{
			this.jcolor = jcolor;
		}

		public void setX(int x)
		{
			this.x = x;
		}

		public void setY(int y)
		{
			this.y = y;
		}

		public string toString()
		{
			return "[string=" + str + ", color=" + jcolor + ", x=" + x + ", y=" + y + "]";
		}
	}
}
