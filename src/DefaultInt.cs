/// <summary>
/// Wraps a single int, with shared static instances for common values. equals compares the wrapped
/// int with a plain int, for example ZERO.equals(0) is true. ToString returns the value as decimal
/// text.
/// </summary>
public class DefaultInt {
		
	public static readonly DefaultInt MINUS_ONE = new DefaultInt(-1);
	public static readonly DefaultInt ZERO = new DefaultInt(0);
	public static readonly DefaultInt ONE = new DefaultInt(1);
	public static readonly DefaultInt TWO = new DefaultInt(2);
	public static readonly DefaultInt THREE = new DefaultInt(3);
	public static readonly DefaultInt FOUR = new DefaultInt(4);
	public static readonly DefaultInt FIVE = new DefaultInt(5);

	public static readonly DefaultInt TEN = new DefaultInt(10);
	public static readonly DefaultInt HUNDRED = new DefaultInt(100);
	public static readonly DefaultInt FIVE_HUNDRED = new DefaultInt(500);
	public static readonly DefaultInt THOUSAND = new DefaultInt(1000);

	private int int1;
		
	public DefaultInt(int int1){
		this.int1 = int1;
	}
		
	public int getValue() {
		return int1;
	}

	public override string ToString() {
		return getValue().ToString () ?? "";
	}

	public bool equals (int n) {
		return int1 == n;
	}
}
