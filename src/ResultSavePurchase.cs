/// <summary>
/// 스토어 결제 결과
/// </summary>
public class ResultSavePurchase {
	/// <summary>
	/// Wraps a Google.ResultHeader rather than the plain ResultHeader. isSucc, getCode and
	/// getMessage forward to it, while only toString checks it for null.
	/// </summary>
	private Google.ResultHeader header;

	public ResultSavePurchase(Google.ResultHeader resultHeader) {
		this.header = resultHeader;
	}

	public Google.ResultHeader getResultHeader() {
		return this.header;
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
			return header.toString ();
		}
	}
}
