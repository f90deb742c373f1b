/// <summary>
/// Holds one status, part, grade and word count result and turns it into a review menu entry keyed
/// by CmsConf.getWordpartidx(100, 1). toMenuItem returns null when the word count is zero or less,
/// so a list built from it can contain a null entry.
/// </summary>
public class ResultActual {
	private string status;
	private int part;
	private string grade;
	private int wordnum;

	public ResultActual(string status, int part, string grade, int wordnum) {
		this.status = status;
		this.part = part;
		this.grade = grade;
		this.wordnum = wordnum;
	}

	public string getStatus() {
		return status;
	}

	public void setStatus(string status) {
		this.status = status;
	}

	public int getPart() {
		return part;
	}

	public void setPart(int part) {
		this.part = part;
	}

	public string getGrade() {
		return grade;
	}

	public void setGrade(string grade) {
		this.grade = grade;
	}

	public int getWordnum() {
		return wordnum;
	}

	public void setWordnum(int wordnum) {
		this.wordnum = wordnum;
	}

	public string toString() {
		return "ResultActual[status=" + status + ", part=" + part + ", grade=" + grade + ", wordnum=" + wordnum + "]";
	}

	public MenuItem toMenuItem() {
		MenuType menuType = MenuType.ACTUALTEST;
		MenuKey menuKey = new MenuKey(CmsConf.getWordpartidx(100, 1), menuType);
		// A word count of 0 or below means there is nothing to review, so no item is made.
		if (getWordnum() <= 0) {
			return null;
		}
		return new MenuItem(menuType, menuKey, "복습하기", null, "menu_images/box_actualtest.png", null, "actualtest", 1, "").withObject(this);
	}
}
