/// <summary>
/// 데이터 결과
/// </summary>
public class ResultCon {
	public int no;
	private string name;
	private MenuType menuType;
	/// <summary>
	/// Nullable, because the constructor accepts null; setConidx only takes a plain int, so once it
	/// is set the value is never null.
	/// </summary>
	private int? conidx;

	public string getName() {
		return name;
	}

	public void setName(string name) {
		this.name = name;
	}

	public MenuType getMenuType() {
		return menuType;
	}

	public void setMenuType(MenuType menuType) {
		this.menuType = menuType;
	}

	public void setConidx(int  conidx) {
		this.conidx = conidx;
	}

	public int? getConidx() {
		return conidx;
	}

	public ResultCon(int no, string name, int? conidx, MenuType menuType) {
		this.no = no;
		this.name = name;
		this.conidx = conidx;
		this.menuType = menuType;
	}

	/// <summary>
	/// The public no field is left out of this text.
	/// </summary>
	public override string ToString() {
		return "ResultCon [name=" + name + ", conidx=" + conidx + ", menuType=" + menuType + "]";
	}
}
