/*
 * Names a palette of common web colors, some taken from Unity's built-ins and the rest from 8-bit
 * RGB values. It also parses color strings and falls back to a given color when parsing fails.
 */
using UnityEngine;

namespace Libs {
	public class JColor {
		public static readonly Color BLACK   = Color.black;
		/// <summary>
		/// Color32 parts run 0 to 255, so 192 becomes about 0.753 once stored as a Color.
		/// </summary>
		public static readonly Color SILVER  = new Color32(192, 192, 192, 255);
		public static readonly Color GRAY    = Color.gray;
		public static readonly Color GREY    = Color.grey;
		public static readonly Color WHITE   = Color.white;
		public static readonly Color MAROON  = new Color32(128, 0, 0, 255);
		public static readonly Color RED     = Color.red;
		public static readonly Color PURPLE  = new Color32(128, 0, 128, 255);
		public static readonly Color FUCHSIA = new Color32(255, 0, 255, 255);
		public static readonly Color GREEN   = Color.green;
		public static readonly Color LIME    = new Color32(0, 255, 0, 255);
		public static readonly Color OLIVE   = new Color32(128, 128, 0, 255);
		public static readonly Color YELLOW  = Color.yellow;
		public static readonly Color NAVY    = new Color32(0, 0, 128, 255);
		public static readonly Color BLUE    = Color.blue;
		public static readonly Color TEAL    = new Color32(0, 128, 128, 255);
		public static readonly Color AQUA    = new Color32(0, 255, 255, 255);

		public static Color get(string nameOrHexa, Color def)
		{
			Color color;
			// TryParseHtmlString accepts hex forms such as "#FF0000" and recognised color names;
			// any string it rejects returns def.
			if (ColorUtility.TryParseHtmlString(nameOrHexa, out color))
			{
				return color;
			}
			return def;
		}
	}
}
