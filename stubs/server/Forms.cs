// Stand-in for the app's content server: the form posts. The app reads their answers by substring
// search for <code>, <message> and the other tags, so values that need escaping go in CDATA.
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class Forms
{
	private static Store db
	{
		get { return Server.store; }
	}

	private static string answer(string code, string message, string rest = "")
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<response>" + Server.cd("code", code) + Server.cd("message", message) + rest + "</response>";
	}

	private static string get(Dictionary<string, string> form, string key)
	{
		string value;
		return form.TryGetValue(key, out value) ? value : null;
	}

	// recommend_list.php: the people who named the user (uid) as their recommender.
	public static string recommendList(Dictionary<string, string> form)
	{
		User user = db.getUser(Server.toInt(get(form, "uid")));
		if (user == null)
			return answer("300", "로그인이 필요합니다.");
		return answer("000", "OK", Server.cd("title", user.name + "님을 추천한 친구") + "<RcmManList>"
			+ string.Concat(user.recommends.Select(r => "<RcmMan>" + Server.cd("name", r.name) + Server.cd("year", r.year) + Server.cd("date", r.date) + "</RcmMan>"))
			+ "</RcmManList>");
	}

	// part_list4.jsp: a book's parts (wordgroupidx), with the book's own figures first.
	public static string partList(Dictionary<string, string> form)
	{
		Book book = db.getBook(Server.toInt(get(form, "wordgroupidx")) ?? 0);
		if (book == null)
			return answer("404", "책 정보를 찾을 수 없습니다.");
		Series series = db.getSeries(book.series);
		StringBuilder b = new StringBuilder(Server.cd("title", book.title) + Server.cd("series", series == null ? "" : series.name) + Server.cd("seriesidx", book.series)
			+ Server.cd("partcnt", book.parts.Count) + Server.cd("wordcnt", db.wordCount(book)) + Server.cd("arlevel", book.arlevel) + Server.cd("lexile", book.lexile)
			+ Server.cd("rate", 0) + Server.cd("canbookmark", "false"));
		foreach (Part part in book.parts)
			b.Append("<part>" + Server.cd("index", part.idx) + Server.cd("seq", part.seq) + Server.cd("name", part.name) + Server.cd("status", "N")
				+ Server.cd("basicTimes", 0) + Server.cd("basicstatus", part.status ?? "P") + Server.cd("wordlist", string.Join(",", part.words.Select(w => w.text)))
				+ Server.cd("rate", 0) + Server.cd("grade", part.grade) + Server.cd("restudy", "N") + "</part>");
		foreach (Video video in book.videos)
			b.Append("<video>" + Server.cd("name", video.name) + Server.cd("url", video.url) + "</video>");
		foreach (BookContent bc in book.contents)
		{
			Content content = db.getContent(bc.conidx);
			if (content != null)
				b.Append("<con>" + Server.cd("no", bc.no) + Server.cd("name", content.title) + Server.cd("conidx", content.conidx) + Server.cd("menutype", content.menutype) + "</con>");
		}
		return answer("000", "OK", b.ToString());
	}

	// course_remove.jsp: puts away the user's (uid) goal for the book (idx).
	public static string courseRemove(Dictionary<string, string> form)
	{
		User user = db.getUser(Server.toInt(get(form, "uid")));
		if (user == null)
			return answer("300", "로그인이 필요합니다.");
		if (user.goals.RemoveAll(g => g.bookidx == Server.toInt(get(form, "idx"))) == 0)
			return answer("404", "꺼내놓은 책이 아닙니다.");
		return answer("000", "책을 넣어두었습니다.");
	}

	// login.dorlebex (and the school login): id and password of a data user, with their plans.
	public static string login(Dictionary<string, string> form)
	{
		User user = db.getUserById(get(form, "id"));
		if (user == null || user.password == null || user.password != get(form, "password"))
			return answer("301", "아이디 또는 비밀번호가 맞지 않습니다.");
		return answer("000", "로그인 되었습니다.", Server.cd("member", user.idx) + Server.cd("email", user.id) + Server.cd("name", user.name)
			+ Server.cd("nickname", user.name) + "<plans>"
			+ string.Concat(user.plans.Select(p => "<plan>" + Server.cd("name", p.name) + Server.cd("enddate", p.enddate) + "</plan>")) + "</plans>");
	}
}
