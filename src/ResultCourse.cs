/*
 * Describes one course in the learner's list and turns it into a menu item. The public constructor
 * builds a real course, while the demo constructor fills neutral values and wraps the given part
 * index, status and rate in a ResultDirectPart. Both go through the private constructor, which
 * also prefixes "D" to a dday that starts with "-". toMenuItem returns either a part list item
 * keyed by the course index or a course item keyed by the direct part's wpart.
 */
using System;

/// <summary>
/// 개별 코스에 대한 결과
/// </summary>
public class ResultCourse {
	private int index;
	private string name;
	private string courseType;
	private string courseGrade;
	private DateTime studyStart;
	private DateTime studyEnd;
	private string dday;
	private int rate;
	private string grade;
	private string restudy;
	/// <summary>
	/// 만약 코스의 개별 단어장이 하나인 경우 단어장의 정보
	/// </summary>
	public ResultDirectPart resultDirectPart;
	private bool isDemo;
	/// <summary>
	/// No constructor sets this, so it stays null until setImgPath is called; getIcon returns the
	/// same value.
	/// </summary>
	private string imgpath; 

	public string getImgPath() {
		return imgpath;
	}

	public void setImgPath(string imgpath) {
		this.imgpath = imgpath;
	}

	public ResultCourse(int index, string name, string courseType, string courseGrade,
		DateTime studyStart, DateTime studyEnd, string dday, int rate, string grade,
		string restudy, ResultDirectPart resultDirectPart) : this(index, name, courseType, courseGrade,
		studyStart, studyEnd, dday, rate, grade, restudy, resultDirectPart, false) {
	}

	private ResultCourse(int index, string name, string courseType, string courseGrade,
		DateTime studyStart, DateTime studyEnd, string dday, int rate, string grade,
		string restudy, ResultDirectPart resultDirectPart, bool isDemo) {
		this.index = index;
		this.name = name;
		this.courseType = courseType;
		this.courseGrade = courseGrade;
		this.studyStart = studyStart;
		this.studyEnd = studyEnd;
		this.dday = dday;
		// Example: a dday of "-3" becomes "D-3"; any other value, including null, is kept as it
		// is.
		if (this.dday != null && this.dday.StartsWith("-")) {
			this.dday = "D" + this.dday;
		}
		this.rate = rate;
		this.grade = grade;
		this.restudy = restudy;
		this.resultDirectPart = resultDirectPart;
		this.isDemo = isDemo;
	}

	/// <summary>
	/// A demo course gets index 0, rate 1, a default DateTime for both study dates, and a direct
	/// part with part 1 and max content count 0.
	/// </summary>
	public ResultCourse(int demoPartIdx, string demoTitle,
		string status, float shortRate, bool isFloating, string grade, string restudy)
		: this(0, demoTitle, null, null, new DateTime(),
			new DateTime(), null, 1, grade, restudy,
			new ResultDirectPart(demoPartIdx, 1, grade, restudy, status, shortRate, 0, isFloating),
			true) {
	}

	public int getIndex() {
		return index;
	}

	public string getName() {
		return name;
	}

	public string getCourseType() {
		return courseType;
	}

	public string getCourseGrade() {
		return courseGrade;
	}

	public DateTime getStudyStart() {
		return studyStart;
	}

	public DateTime getStudyEnd() {
		return studyEnd;
	}

	public string getDday() {
		return dday;
	}

	public int getRate() {
		return rate;
	}

	public string getGrade() {
		return grade;
	}

	public string getRestudy() {
		return restudy;
	}

	public ResultDirectPart getResultDirectPart() {
		return resultDirectPart;
	}

	public bool IsDemo() {
		return isDemo;
	}

	/// <summary>
	/// Returns null when the course has no single direct part.
	/// </summary>
	public int? getWpart() {
		if (resultDirectPart == null) {
			return null;
		}
		return resultDirectPart.getWpart ();
	}

	public string toString() {
		return "ResultCourse[index=" + index + ", name=" + name + ", study_start=" + studyStart + ", study_end=" + studyEnd + ", dday=" + dday + ", rate=" + rate + ", grade=" + grade + ", restudy=" + restudy + ", direct_part=[" + resultDirectPart + "]]";
	}

	public MenuItem toMenuItem(bool toPartList) {
		if (toPartList) {
			MenuType menuType = MenuType.PARTLIST;
			// The key is the course index as text; for example, index 12 gives "12".
			MenuKey menuKey = new MenuKey("" + getIndex(), menuType);
			return new MenuItem(menuType, menuKey, name, null, getIcon(), null, "partlist", 1, "").withObject(this);
		} else {
			MenuType menuType = MenuType.COURSE;
			// This branch reads resultDirectPart.wpart directly, so it needs a course that has a
			// direct part.
			MenuKey menuKey = new MenuKey("" + resultDirectPart.wpart, menuType);
			return new MenuItem(menuType, menuKey, name, null, getIcon(), null, "course", 1, "").withObject(this);
		}
	}

	public string getIcon() {
		return imgpath;
	}
}
