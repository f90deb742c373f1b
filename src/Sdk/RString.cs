using System.Collections.Generic;

namespace Sdk
{
	/// <summary>
	/// The app's string resources, read by name as Android's R.string: Singleton&lt;RString&gt;.Instance["yes"].
	/// A name that is not here throws KeyNotFoundException, as a missing resource would fail.
	/// </summary>
	public class RString
	{
		private Dictionary<string, string> strings = new Dictionary<string, string>()
		{
			// Dialog buttons.
			{ "yes", "예" },
			{ "no", "아니오" },
			// Toast when the learning screen opens without learn information.
			{ "invalid_learn", "학습 정보가 올바르지 않습니다." },
			// Toast when a menu file cannot be read; the path follows in brackets.
			{ "no_menu_xml_file", "메뉴 파일이 없습니다." },
			// Toast when the main menu cannot be had from the server.
			{ "msg_nomenu_from_server", "서버에서 메뉴를 받아오지 못했습니다." },
		};

		public string this[string key]
		{
			get { return strings[key]; }
		}
	}
}
