/*
 * Defines fixed vertical alignments, TOP, MIDDLE and BOTTOM, with MIDDLE as DEFAULT. They are
 * built in the static constructor and looked up by name in any case.
 */
using System;
using System.Collections.Generic;

namespace Libs {
	public class Valign : AlignBase {
		public static Valign TOP;
		public static Valign MIDDLE;
		public static Valign BOTTOM;
		public static Valign DEFAULT;

		// static Valign
		static Valign()
		{
			TOP = new Valign("TOP", "T", -1);
			MIDDLE = new Valign("MIDDLE", "M", 0);
			BOTTOM = new Valign("BOTTOM", "B", 1);
			DEFAULT = MIDDLE;
			List<Valign> list = new List<Valign>();
			// DEFAULT is the MIDDLE object itself, so MIDDLE appears twice in LIST but lookup
			// returns the same instance.
			list.Add(DEFAULT);
			list.Add(TOP);
			list.Add(MIDDLE);
			list.Add(BOTTOM);
			LIST = list;
		}

		public static readonly List<Valign> LIST;

		private Valign(string name, string shortName, int direction) : base(name, shortName, direction)
		{
		}

		public static new Valign get(string name)
		{
            // A name that matches no lowercased entry returns null.
            if (name != null) name = name.ToLower();
		    int index = LIST.FindIndex((valign) =>
		    {
		        return valign.lowerCaseName.Equals(name);
		    });
			if (index != -1) {
				return LIST[index];
			}
			return null;
		}

		public static Valign getOrDefault(string name)
		{
			Valign valign = get(name);
			// Unknown or null names fall back to MIDDLE.
			return (valign != null) ?  valign : DEFAULT;
		}
	}
}
