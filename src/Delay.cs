/// <summary>
/// Holds a start and an end delay. The one-argument constructor sets end to 0. isValid needs either
/// value above zero, so Delay(0, 0) is invalid and Delay(0, 500) is valid. isValidEnd checks end
/// alone.
/// </summary>
public class Delay {
	
	private int start;
	private int end;

	public int getStart() {
		return start;
	}
	public void setStart(int start) {
		this.start = start;
	}

	public int getEnd() {
		return end;
	}
	public void setEnd(int end) {
		this.end = end;
	}

	public Delay(int start) : this(start, 0) {
	}

	public Delay(int start, int end) {
		this.start = start;
		this.end = end;
	}

	public bool isValidEnd() {
		return end > 0;
	}

	public bool isValid() {
		return start > 0 || end > 0;
	}

	public override string ToString() {
		return "Delay [start=" + start + ", end=" + end + "]";
	}

	public Delay clone() {
		return new Delay(start, end);
	}
}
