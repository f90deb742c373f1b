/*
 * Static helpers for lenient integer parsing and for blank-string checks.
 */
using System; 

public class PacketFunc {

	public static int parseInt (object obj, int def) {
		return parseInt(obj.ToString(), def);
	}

	/// <summary>
	/// Null or non-numeric text returns def. For example, "12" gives 12 and "ab" gives def.
	/// </summary>
	public static int parseInt (string str, int def) {
		int num = def;
		try {
			if (str != null) {
				num = Int32.Parse(str);
			}
		} catch (FormatException) {
		}
		return num;
	}

	/// <summary>
	/// Trims before comparing, so " null " counts as blank.
	/// </summary>
	public static bool isNullOrBlank (string str) {
		if (str == null || str.Trim().Equals("") || str.Trim().Equals("null")) {
			return true;
		}
		return false;
	}

	public static bool isNullOrEmpty(string str) {
		if (String.IsNullOrEmpty(str)) {
			return true;
		}
		return false;
	}
}
