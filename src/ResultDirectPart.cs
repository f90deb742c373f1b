/// <summary>
/// 코스 일람에서 단어장이 하나인 경우 사용되는 정보임
/// </summary>
public class ResultDirectPart
{
	/// <summary>
	/// wpart, grade and restudy are public and can be read or changed without the getters;
	/// ResultCourse.toMenuItem reads wpart directly.
	/// </summary>
	public int wpart;
	private int part;
	public string grade;
	public string restudy;
	private string status;
	private float shortrate;
	/// <summary>
	/// Stored from the maxconcnt argument and returned by getMaxContCnt; the demo course in
	/// ResultCourse passes 0.
	/// </summary>
	private int maxConCnt;
	private bool isFloating;

	/// <summary>
	/// Stores every value as given, with no checks or conversions.
	/// </summary>
	public ResultDirectPart(int wpart, int part, string grade, string restudy,
		string status, float shortrate, int maxconcnt, bool isFloating) {
		this.wpart = wpart;
		this.part = part;
		this.grade = grade;
		this.restudy = restudy;
		this.status = status;
		this.shortrate = shortrate;
		this.maxConCnt = maxconcnt;
		this.isFloating = isFloating;
	}

	public int getWpart() {
		return wpart;
	}

	public int getPart() {
		return part;
	}

	public string getGrade() {
		return grade;
	}

	public string getRestudy() {
		return restudy;
	}

	public string getStatus() {
		return status;
	}

	public float getShortRate() {
		return shortrate;
	}

	public int getMaxContCnt() {
		return maxConCnt;
	}

	public bool IsFloating() {
		return isFloating;
	}

	public string toString() {
		return "wpart="+ wpart + ", part=" + part + ", grade=" + grade + ", restudy=" + restudy + ", status=" + status + ", shortrate=" + shortrate + ", maxconcnt=" + maxConCnt + ", isFloating=" + isFloating;
	}
}
