/*
 * Holds a horizontal and a vertical alignment value as a pair. Every constructor ends in the
 * two-argument one, which goes through the setters, and each setter stores the DEFAULT value of
 * its type when given null. The string constructor first turns each name into a value with
 * getOrDefault. On read, getHalign also falls back to DEFAULT, while getValign returns the field
 * as stored.
 */
namespace Libs
{
    /**
	 * 文字の整列方向を保持するクラス
	 * DEFAULT指定の場合は、親から継承してください。
	 */
    public class Align
    {
        /**
		 * 横方向の整列方向
		 */
        private Halign halign;

        public Halign getHalign()
        {
            if (this.halign != null)
            {
                return this.halign;
            }
            return Halign.DEFAULT;
        }

        public void setHalign(Halign halign)
        {
            if (halign == null)
            {
                halign = Halign.DEFAULT;
            }
            this.halign = halign;
        }

        /**
		 * 縦方向の整列方向
		 */
        private Valign valign;

        public Valign getValign()
        {
            return this.valign;
        }

        public void setValign(Valign valign)
        {
            if (valign == null)
            {
                valign = Valign.DEFAULT;
            }
            this.valign = valign;
        }

        /**
		 * 整列方向
		 * @param halign
		 * @param valign
		 */
        public Align(string halign, string valign) : this(Halign.getOrDefault(halign), Valign.getOrDefault(valign))
        {
        }
        public Align(Halign halign) : this(halign, Valign.DEFAULT)
        {
        }
        public Align(Valign valign) : this(Halign.DEFAULT, valign)
        {
        }
        public Align(Halign halign, Valign valign)
        {
            setHalign(halign);
            setValign(valign);
        }

        public string toString()
        {
            return "halign=" + halign.toString() + ", valign=" + valign.toString();
        }

        public bool isValid()
        {
            return this.halign != null || this.valign != null;
        }

        public Align clone()
        {
            // The copy is built through the two-argument constructor, so it passes through the
            // same null-to-DEFAULT setters.
            return new Align(halign, valign);
        }
    }
}
