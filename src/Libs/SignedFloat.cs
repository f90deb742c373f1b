/*
 * Holds a non-negative float amount plus a sign that says how to apply it: PLUS adds it, MINUS
 * subtracts it, and NO_SIGN replaces the input. Values are parsed from strings such as "+3",
 * "-2.5" or "7", or built from the difference of two floats. caculate then applies the value to a
 * base number.
 */
using System;

namespace Libs {
	public class SignedFloat {
		public enum Sign
		{
			PLUS,
			MINUS,
			NO_SIGN
		}

		private float value;
		private Sign sign;

		public float getValue()
		{
			return value;
		}

		public Sign getSign()
		{
			return sign;
		}

		public static SignedFloat parse(string str)
		{
			if (str == null)
			{
				return new SignedFloat(Sign.PLUS, 0f);
			}
			else if (str.StartsWith("+"))
			{
				// Only one leading sign is stripped here; parseFloat rejects a second one, so
				// "+-3" yields PLUS 0.
				return new SignedFloat(Sign.PLUS, parseFloat(str.Substring(1), 0f));
			}
			else if (str.StartsWith("-"))
			{
				return new SignedFloat(Sign.MINUS, parseFloat(str.Substring(1), 0f));
			}
			else
			{
				return new SignedFloat(Sign.NO_SIGN, parseFloat(str, 0f));
			}
		}

		public static SignedFloat parse(float targetFloat, float srcFloat)
		{
			// The difference is stored as a positive amount: target 3 from source 5 gives MINUS 2,
			// so caculate(5) returns 3.
			if (targetFloat < srcFloat) return new SignedFloat(Sign.MINUS, srcFloat - targetFloat);
			return new SignedFloat(Sign.PLUS, targetFloat - srcFloat);
		}

		public SignedFloat(Sign sign, float value)
		{
			this.sign = sign;
			// A negative value with PLUS or MINUS flips the sign and keeps the absolute value, so
			// (PLUS, -4) becomes (MINUS, 4); NO_SIGN keeps negatives as they are.
			if (value < 0f && Sign.NO_SIGN != sign) { this.sign = other(sign); value = -value; }
			this.value = value;
		}

		private Sign other(Sign sign)
		{
			if (Sign.PLUS == sign) return Sign.MINUS;
			if (Sign.MINUS == sign) return Sign.PLUS;
			return sign;
		}

		private static float parseFloat(string str, float def)
		{
			if (str != null) str = str.Trim();

			float num = def;
			try {
				if (str != null) {
					if (str.StartsWith("+") || str.StartsWith("-"))
					{
						return def; // FormatException
					}
				    // Empty or malformed text makes float.Parse throw FormatException, which is
				    // caught so def is returned.
				    num = float.Parse(str.Trim());
				}
			} catch (FormatException) {
			}

			return num;
		}

		public float caculate(float f)
		{
			if (Sign.PLUS == sign) return f + value;
			if (Sign.MINUS == sign) return f - value;
			// NO_SIGN ignores f and returns the stored value as an absolute setting.
			return value;
		}

		public string toString()
		{
			return "sign=" + sign + ", value=" + value;
		}
	}
}
