/*
 * A mutable point with float x and y plus an integer sequence tag, read and written through
 * getters and setters. The plain checks (setZero, isZero, equals) look only at x and y, while the
 * All variants also include seq. Distances come from Vector2.Distance and are truncated to an int.
 */
using System;
using UnityEngine;

namespace Libs {
	public class JPointEx {
		private float x;
		private float y;
		private int seq;

		public JPointEx(float x, float y) : this(x, y, 0) { }
		public JPointEx(float x, float y, int seq)
		{
			this.x = x;
			this.y = y;
			this.seq = seq;
		}

		public float getX()
		{
			return x;
		}

		public void setX(float x)
		{
			this.x = x;
		}

		public float getY()
		{
			return y;
		}

		public void setY(float y)
		{
			this.y = y;
		}

		public int getSeq()
		{
			return seq;
		}

		public void setSeq(int seq)
		{
			this.seq = seq;
		}

		public void setZero()
		{
			setX(0);
			setY(0);
		}

		public void setZeroAll()
		{
			setX(0);
			setY(0);
			setSeq(0);
		}

		public bool isZero()
		{
			// Floats are compared exactly, so a value such as 1e-7 does not count as zero.
			return ((x == 0) && (y == 0));
		}

		public bool isZeroAll()
		{
			return ((x == 0) && (y == 0) && (seq == 0));
		}

		public string toString()
		{
			return "x=" + x + ", y=" + y + ", seq=" + seq;
		}

		public string toStringInt() {
			// The casts truncate toward zero, so x = -2.7 prints as -2.
			return "x=" + (int)x + ", y=" + (int)y + ", seq=" + seq;
		}

        public bool equals(float x, float y)
        {
            return ((this.x == x) && (this.y == y));
        }

        public bool equalsAll(float x, float y, int seq)
		{
		    return ((this.x == x) && (this.y == y) && (this.seq == seq));
		}

		public bool equals(JPointEx loc)
		{
			// A null loc throws NullReferenceException when its fields are read.
			return equals(loc.x, loc.y);
		}

		public bool equalsAll(JPointEx loc)
		{
			return equalsAll(loc.x, loc.y, loc.seq);
		}

		public bool isSimilar(float px, float py, float range)
		{
			// The range is made positive first, so -5 and 5 both accept points up to 5 away on
			// each axis; the test is a square, not a circle.
			range = Math.Abs(range);
			return ((Math.Abs(x - px) <= range) && (Math.Abs(y - py) <= range));
		}

		public static int getDistance(float x1, float y1, float x2, float y2)
		{
            // The fraction is dropped: (0,0) and (1,1) are about 1.414 apart and give 1.
            return (int)(Vector2.Distance(new Vector2(x1, y1), new Vector2(x2, y2)));
		}

        public int getDistance(JPointEx point2)
        {
            if (point2 == null) throw new ArgumentException("point2 is null.");
            return (int)(Vector2.Distance(new Vector2(getX(), getY()), new Vector2(point2.getX(), point2.getY())));
        }

		public JPointEx clone()
		{
			// Returns a separate object, so changing the copy leaves this point as it was.
			return new JPointEx(x, y, seq);
		}

        public Vector2 ToVector2() {
            return new Vector2(x, y);
        }
	}
}
