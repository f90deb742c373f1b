using System;

public class IntegerUtils {

	/// <summary>
	/// Index of the page that holds a position when pages are pageSize wide, e.g. 1500 with 1280
	/// gives page 1.
	/// </summary>
	public static int getPage(float pos, float pageSize) {
		return (int)Math.Floor(pos / pageSize);
	}
}
