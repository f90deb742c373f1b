/// <summary>
/// 코스 삭제 결과
/// </summary>
public class ResultCourseRemove {
	/// <summary>
	/// Every accessor reads this header. isSucc, getCode and getMessage forward to it, while only
	/// toString checks it for null and then returns an empty string.
	/// </summary>
	private ResultHeader header;

	public ResultCourseRemove(ResultHeader resultHeader) {
		this.header = resultHeader;
	}

	public ResultHeader getResultHeader() {
		return header;
	}

	public bool isSucc() {
		return header.isSucc ();
	}

	public string getCode() {
		return header.getCode ();
	}

	public string getMessage() {
		return header.getMessage();
	}

	public string toString() {
		if (header == null) {
			return "";
		} else {
			return "result=" + header.toString ();
		}
	}
}
