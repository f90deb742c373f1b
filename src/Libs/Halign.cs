/*
 * Defines fixed horizontal alignments, LEFT, RIGHT and CENTER, with CENTER as DEFAULT. They are
 * built once in the static constructor, looked up by name in any case, and turned into a Unity
 * pivot vector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Libs {
	public class Halign : AlignBase {
		public static Halign LEFT;
		public static Halign RIGHT;
		public static Halign CENTER;
		public static Halign DEFAULT;

		// static Halign
		static Halign()
		{
			LEFT = new Halign("LEFT", "L", -1);
			RIGHT = new Halign("RIGHT", "R", 1);
			CENTER = new Halign("CENTER", "C", 0);
			DEFAULT = CENTER;
			List<Halign> list = new List<Halign>();
			// DEFAULT is the CENTER object itself, so LIST holds CENTER twice and a lookup of
			// "center" returns that same instance.
			list.Add(DEFAULT);
			list.Add(LEFT);
			list.Add(RIGHT);
			list.Add(CENTER);
			LIST = list;
		}

		public static readonly List<Halign> LIST;

		private Halign(string name, string shortName, int direction) : base(name, shortName, direction)
		{
		}

		public static new Halign get(string name)
		{
            // Lowercasing lets the input match lowerCaseName; a name that matches no entry returns
            // null.
            if (name != null) name = name.ToLower();
		    int index = LIST.FindIndex((halign) =>
		    {
		        return halign.lowerCaseName.Equals(name);
		    });

            if (index != -1) {
                return LIST[index];
            }
            return null;
        }

        /// <summary>
        /// Unknown names fall back to CENTER.
        /// </summary>
        public static Halign getOrDefault(string name)
        {
            Halign halign = get(name);
            return halign != null ? halign : DEFAULT;
        }

        public Vector2 get()
        {
            // LEFT gives pivot x 0, RIGHT gives 1, and anything else gives 0.5, always vertically
            // centred.
            if (equals(LEFT.name)) return new Vector2(0f, 0.5f);
            if (equals(RIGHT.name)) return new Vector2(1f, 0.5f);

            return new Vector2(0.5f, 0.5f);
        }
	}
}
