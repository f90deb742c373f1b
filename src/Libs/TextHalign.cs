/*
 * Defines five fixed text alignments, built once in the static constructor. Lookup by name ignores
 * case and falls back to CENTER, and each alignment maps to an upper-row Unity TextAnchor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libs {
	public class TextHalign {
		public static TextHalign LEFT;
		public static TextHalign RIGHT;
		public static TextHalign CENTER;
		public static TextHalign BOTH;			// 両端揃え
		public static TextHalign ZIGZAG;

		// static TextHalign
		static TextHalign()
		{
			LEFT = new TextHalign("LEFT");
			RIGHT = new TextHalign("RIGHT");
			CENTER = new TextHalign("CENTER");
			BOTH = new TextHalign("BOTH");
			ZIGZAG = new TextHalign("ZIGZAG");
			List<TextHalign> list = new List<TextHalign>();
			list.Add(LEFT);
			list.Add(RIGHT);
			list.Add(CENTER);
			list.Add(BOTH);
			list.Add(ZIGZAG);
			LIST = list;
		}

		public static readonly List<TextHalign> LIST;

		private string name;

		private TextHalign(string name)
		{
			this.name = name;
		}

		public string getName()
		{
			return name;
		}

		public string toString()
		{
			return getName();
		}

		public static TextHalign getOrDefault(string name)
		{
            if (name != null) name = name.ToLower();
            int index = LIST.FindIndex((halign) =>
            {
				// Names are compared in lower case, so "zigzag" finds ZIGZAG; a null or unknown
				// name yields CENTER.
				return (halign.getName() != null) && halign.getName().ToLower().Equals(name);
			});
			if (index != -1) {
				return LIST[index];
			}
			return CENTER;
		}

		public bool equals(string str)
		{
			// The argument is uppercased before comparing, so "left" equals LEFT; null returns
			// false.
			return (str != null) && name.Equals(str.ToUpper());
		}

		public TextAnchor get() {
			// Only LEFT and RIGHT get their own anchors; CENTER, BOTH and ZIGZAG all map to
			// UpperCenter.
			if (LEFT.name.ToLower().Equals(name.ToLower())) return TextAnchor.UpperLeft;
			if (RIGHT.name.ToLower().Equals(name.ToLower())) return TextAnchor.UpperRight;

			return TextAnchor.UpperCenter;
		}
	}
}
