/*
 * Describes a placement: integer x and y, optional width and height ranges held as MinMaxInt, and
 * a full flag. Integer sizes become single-value ranges; the * operator builds a scaled copy, and
 * clone copies the ranges as new objects.
 */
using System;
using UnityEngine;

public class Position
    {
        private int vx;
        private int vy;
        private MinMaxInt width;
        private MinMaxInt height;
        private bool isFull;

        public Position(int vx, int vy) :
            this(vx, vy, null, null, false)
        {
        }

        public Position(int vx, int vy, MinMaxInt width, MinMaxInt height) :
            this(vx, vy, width, height, false)
        {
        }

        /// <summary>
        /// Each size becomes a range with equal bounds, so width 40 gives min 40, max 40.
        /// </summary>
        public Position(int vx, int vy, int width, int height) :
            this(vx, vy, new MinMaxInt(width), new MinMaxInt(height), false)
        {
        }

        public Position(int vx, int vy, int width, int height, bool isFull) :
            this(vx, vy, new MinMaxInt(width), new MinMaxInt(height), isFull)
        {
        }

        public Position(int vx, int vy, MinMaxInt width, MinMaxInt height, bool isFull)
        {
            this.vx = vx;
            this.vy = vy;
            this.width = width;
            this.height = height;
            this.isFull = isFull;
        }

        /// <summary>
        /// Multiplies the coordinates and every present bound by scale with Unity rounding, where
        /// halves go to the even integer: vx 101 at scale 0.5 gives 50, vx 103 gives 52. Null
        /// bounds stay null; width and height are read without checks, so both must be set.
        /// </summary>
        public static Position operator *(Position pos, float scale)
        {
            int x = Mathf.RoundToInt(pos.vx * scale);
            int y = Mathf.RoundToInt(pos.vy * scale);
            MinMaxInt w;
            {
                int? min = (pos.width.getMin()!=null) ? Mathf.RoundToInt(pos.width.getMin().Value*scale) : null;
                int? max = (pos.width.getMax()!=null) ? Mathf.RoundToInt(pos.width.getMax().Value*scale) : null;
                // Building a new MinMaxInt reorders the bounds, so a negative scale still yields
                // min at or below max.
                w = new MinMaxInt(min, max);
            }
            MinMaxInt h;
            {
                int? min = (pos.height.getMin()!=null) ? Mathf.RoundToInt(pos.height.getMin().Value*scale) : null;
                int? max = (pos.height.getMax()!=null) ? Mathf.RoundToInt(pos.height.getMax().Value*scale) : null;
                h = new MinMaxInt(min, max);
            }
            return new Position(x, y, w, h, pos.isFull);
        }
        
        public int getX()
        {
            return vx;
        }

        public void setX(int vx)
        {
            this.vx = vx;
        }

        public int getY()
        {
            return vy;
        }

        public void setY(int vy)
        {
            this.vy = vy;
        }

        public MinMaxInt getWidth()
        {
            return width;
        }

        public void setWidth(MinMaxInt width)
        {
            this.width = width;
        }

        public MinMaxInt getHeight()
        {
            return height;
        }

        public void setHeight(MinMaxInt height)
        {
            this.height = height;
        }

        public bool IsFull()
        {
            return isFull;
        }

        public void setFull(bool isFull)
        {
            this.isFull = isFull;
        }

        /// <summary>
        /// Needs both ranges present and each holding at least one bound; a width of "~5" with an
        /// empty height fails.
        /// </summary>
        public bool isValidWidthHeight()
        {
            return (width != null && width.isValid()
                    && height != null && height.isValid());
        }

        /// <summary>
        /// Being lowercase, this is a separate method from object.ToString, so it runs only when
        /// called by this name.
        /// </summary>
        public String toString()
        {
            return "vx=" + vx + ", vy=" + vy +
                    ", width=[" + width + "], height=[" + height +
                    "], isFull=" + isFull;
        }

        public bool isValid()
        {
            return true;
        }

        /// <summary>
        /// The copy gets its own MinMaxInt objects, so changing a range on one Position leaves the
        /// other alone; null ranges stay null.
        /// </summary>
        public Position clone()
        {
            return new Position(vx, vy,
                    (width != null) ? width.clone() : null,
                    (height != null) ? height.clone() : null,
                    isFull);
        }
    }
