/*
 * Holds one word book entry: index, name, sequence, status, basic study count and status, word
 * list, rate, grade and restudy value. getWordListCnt counts the comma-separated entries of the
 * word list on first call and caches that number. getBasicProgressRate maps the basic study step
 * onto a percentage.
 */
using System;

/// <summary>
/// 단어장에 대한 정보
/// </summary>
public class ResultPart {
	private int index;
	private string name;
	private int seq;
	private string status;
	private int basicTimes;
	private string grade;
	private string basicStatus;
	private string restudy;
	private string wordlist;
	private int rate;
	/// <summary>
	/// Null until getWordListCnt first runs; setWordlist does not reset it, so a count taken from
	/// an earlier list stays.
	/// </summary>
	private int? wordListCnt;

	public int getIndex() {
		return index;
	}

	public void setIndex(int index) {
		this.index = index;
	}

	public string getName() {
		return name;
	}

	public void setName(string name) {
		this.name = name;
	}

	public int getSeq() {
		return seq;
	}

	public void setSeq(int seq) {
		this.seq = seq;
	}

	public string getStatus() {
		return status;
	}

	public void setStatus(string status) {
		this.status = status;
	}

	public int getBasicTimes() {
		return basicTimes;
	}

	public void setBasicTimes(int basicTimes) {
		this.basicTimes = basicTimes;
	}

	public string getBasicStatus() {
		return basicStatus;
	}

	public void setBasicStatus(string basicStatus) {
		this.basicStatus = basicStatus;
	}

	public void setWordlist(string wordlist) {
		this.wordlist = wordlist;
	}

	public string getWordlist() {
		return wordlist;
	}

	public int? getWordListCnt() {
		if (wordListCnt == null) {
			// Split keeps empty pieces, so "a,b,c" gives 3, "a,,b" gives 3, and an empty string
			// gives 1.
			string[] ary = wordlist.Split (new Char[] {','});
			wordListCnt = ary.Length;
		}
		return  wordListCnt;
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

	public ResultPart(int index, string name, int seq, string status, int basicTimes,
		string basicStatus, string wordlist, int rate, string grade, string restudy) {
		this.index = index;
		this.name = name;
		this.seq = seq;
		this.status = status;
		this.basicTimes = basicTimes;
		this.basicStatus = basicStatus;
		this.wordlist = wordlist;
		this.rate = rate;
		this.grade = grade;
		this.restudy = restudy;
	}

	public override string ToString() {
		return "ResultPart [index=" + index + ", name=" + name + ", seq=" + seq +
			", status=" + status + ", basicTimes=" + basicTimes + ", basicStatus=" +
			basicStatus + ", wordlist=" + wordlist + "]";
	}

	/// <summary>
	/// Any basicTimes above 0 counts as finished, 100. Otherwise the steps rise by 20 each:
	/// PRECHECK 0, GUESS_AND_CHECK1 20, GUESS_AND_CHECK2 40, GUESS_AND_CHECK3 60, BASIC_TEST 80,
	/// and any other status gives 100.
	/// </summary>
	public int getBasicProgressRate() {
		if (basicTimes > 0) {
			return 100;
		}
		if (Epoint.PRECHECK.equals(basicStatus)) {
			return 0;
		}
		if (Epoint.GUESS_AND_CHECK1.equals(basicStatus)) {
			return 20;
		}
		if (Epoint.GUESS_AND_CHECK2.equals(basicStatus)) {
			return 40;
		}
		if (Epoint.GUESS_AND_CHECK3.equals(basicStatus)) {
			return 60;
		}
		if (Epoint.BASIC_TEST.equals(basicStatus)) {
			return 80;
		}
		return 100;
	}
}
