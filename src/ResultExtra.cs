/// <summary>
/// menu.xml 중 extra 태그에 대한 정보
/// </summary>
public class ResultExtra {
	public string masterPhone;

	/// <summary>
	/// menu.xml 의 extra 태그에 대한 정보를 입력받는다.
	/// @param masterPhone extra/masterphone 값
	/// </summary>
	public ResultExtra(string masterPhone) {
		this.masterPhone = masterPhone;
	}

	/// <summary>
	/// extra/MasterPhone 값을 반환
	/// @return extra/MasterPhone
	/// </summary>
	public string getMasterPhone() {
		return this.masterPhone;
	}

	public string toString() {
		return "masterPhone=" + masterPhone;
	}
}
