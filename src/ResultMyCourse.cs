using System;
using System.Collections.Generic;

/// <summary>
/// 나의 학습지도에 대한 정보
/// </summary>
public class ResultMyCourse {
	private ResultHeader header;
	private List<ResultCourse> courses;
	private ResultActual resultActual;
	private string rawData;

	public ResultMyCourse(ResultHeader header, string rawData) : this(header, null, null, rawData) {}

	public ResultMyCourse(ResultHeader header, List<ResultCourse> courses, ResultActual resultActual, string rawData) {
		if (header == null) {
			throw new ArgumentException("header is null");
		}
		this.header = header;

		this.courses = courses;
		this.resultActual = resultActual;
		this.rawData = rawData;
	}

	public bool isSucc() {
		return header.isSucc ();
	}

	/// <summary>
	/// 코스가 없음
	/// </summary>
	public bool hasNoCourse() {
		// Code "201" means there are no courses. Surrounding spaces are ignored.
		return header.getCode () != null && getCode ().Trim ().Equals ("201");
	}

	/// <summary>
	/// 코드 반환
	/// </summary>
	public string getCode() {
		return header.getCode ();
	}

	/// <summary>
	/// 메시지 반환
	/// </summary>
	public string getMessage() {
		return header.getMessage();
	}

	/// <summary>
	/// 코스반환
	/// </summary>
	public List<ResultCourse> getCourses() {
		return courses;
	}

	/// <summary>
	/// 기초문장 테스트 결과 반환
	/// </summary>
	public ResultActual getResultActual() {
		return resultActual;
	}

	public string getRawData() {
		return rawData;
	}

	/// <summary>
	/// 전체데이터 출력
	/// </summary>
	public string toString() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		sb.Append (header.toString ());
		if (courses != null) {
			foreach (ResultCourse item in courses) {
				sb.Append (", course=[" + item + "]");
			}
		}
		sb.Append (", actualTest=[" + resultActual + "]");
		return sb.ToString ();
	}

	/// <summary>
	/// 코스 정보를 메뉴 아이템으로 변경
	/// </summary>
	public List<MenuItem> toMenuItems(bool toPartList) {
		List<MenuItem> menuItems = new List<MenuItem> ();
		if (courses != null) {
			foreach (ResultCourse item in courses) {
				menuItems.Add (item.toMenuItem (toPartList));
			}
		}
		if (resultActual != null) {
			menuItems.Add (resultActual.toMenuItem ());
		}
		return menuItems;
	}

	/// <summary>
	/// 과정 수
	/// </summary>
	public int getCourseCount() {
		if (courses == null) {
			return 0;
		} else {
			return courses.Count;
		}
	}

	/// <summary>
	/// 기초복습 단어 수
	/// </summary>
	public int getActualTestCount() {
		if (resultActual == null) {
			return 0;
		} else {
			return resultActual.getWordnum();
		}
	}
}
