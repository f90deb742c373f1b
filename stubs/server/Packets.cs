// Stand-in for the app's content server: the "packet2" calls. The request is
// <request><head>..<packet>ID</packet>..<useridx/>..</head><body>..</body></request>; the answer is
// <response><head><code/><msg/></head><body>..</body></response> with code 000 on success and a
// message that is never empty. The user is the one named by the head's useridx.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public static class Packets
{
	private static Store db
	{
		get { return Server.store; }
	}

	public static string answer(string xml)
	{
		string head = Server.tag(xml, "head", true) ?? "";
		string body = Server.tag(xml, "body", true) ?? "";
		string packet = Server.tag(head, "packet");
		User user = db.getUser(Server.toInt(Server.tag(head, "useridx")));
		Console.Error.WriteLine("  " + packet + " user=" + (user == null ? "-" : user.idx.ToString()));

		switch (packet)
		{
			case "M00": return m00(user, body);
			case "M01": return m01(Server.toInt(Server.tag(head, "appver")) ?? 0);
			case "M02": return m02(user, body);
			case "M03": return m03(body);
			case "L05": return l05(user, body);
			case "C00": return c00();
			case "C02": return c02(body);
			case "W02": return w02(user, body);
		}
		if (user == null)
			return fail("300", "로그인이 필요합니다.");
		switch (packet)
		{
			case "M04": return ok(coupons(user));
			case "M05": return m05(user, body);
			case "C01": return c01(body);
			case "L01": return l01(user, body);
			case "L02": return l02(user, body);
			case "L03": return l03(user);
			case "L06": return l06(user, body);
			case "L07": return l07(user, body);
			case "A01": return a01(user);
			case "A02": return a02(user, body);
			case "A03": return a03(user, body);
			case "A04": return a04(user, body);
			case "A05": return a05(user, body);
		}
		return fail("999", "지원하지 않는 요청입니다 (" + packet + ").");
	}

	private static string response(string code, string msg, string body)
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<response><head>" + Server.el("code", code) + Server.el("msg", msg)
			+ "</head><body>" + body + "</body></response>";
	}

	private static string ok(string body, string msg = "OK")
	{
		return response("000", msg, body);
	}

	private static string fail(string code, string msg)
	{
		return response(code, msg, "");
	}

	// M00 LOGOUT ends the session, ACCOUNTDEL removes the user, EXIT changes nothing.
	private static string m00(User user, string body)
	{
		string cmd = Server.tag(body, "concmd");
		if (user != null && cmd == "LOGOUT")
		{
			user.ssid = null;
			return ok("", "로그아웃 되었습니다.");
		}
		if (user != null && cmd == "ACCOUNTDEL")
		{
			db.people.users.Remove(user);
			db.people.links.RemoveAll(l => l.tch == user.idx || l.stu == user.idx);
			foreach (User u in db.people.users)
				u.alarms.RemoveAll(a => a.tch == user.idx || a.stu == user.idx);
			return ok("", "계정이 삭제되었습니다.");
		}
		return ok("");
	}

	// M01: the app check. The upgrade notice and the device login come only with their settings.
	private static string m01(int appver)
	{
		StringBuilder b = new StringBuilder();
		int? minAppver = Server.toInt(Environment.GetEnvironmentVariable("SERVER_MIN_APPVER"));
		if (minAppver != null && appver < minAppver && db.people.upgrade != null)
			b.Append("<appcheck>" + Server.el("title", db.people.upgrade.title) + Server.el("msg", db.people.upgrade.msg) + Server.el("upgrade", "true") + "</appcheck>");
		User device = db.getUserById(Environment.GetEnvironmentVariable("SERVER_DEVICE_LOGIN"));
		if (device != null)
		{
			db.newSsid(device);
			b.Append("<login>" + Server.el("email", device.id) + Server.el("name", device.name) + Server.el("icon", device.icon) + Server.el("sitename", "device") + "</login>");
			b.Append(userNode(device));
		}
		return ok(b.ToString());
	}

	private static string userNode(User user)
	{
		return "<user>" + Server.el("useridx", user.idx) + Server.el("name", user.name) + Server.el("icon", user.icon) + Server.el("ssid", user.ssid)
			+ coupons(user) + "</user>";
	}

	// One coupon_list per coupon that has not ended yet.
	private static string coupons(User user)
	{
		StringBuilder b = new StringBuilder();
		foreach (Coupon c in user.coupons)
		{
			int left = (DateTime.Parse(c.enddate) - DateTime.Today).Days;
			if (left < 0)
				continue;
			b.Append("<coupon_list>" + Server.el("coupon_summary", c.name + " (" + c.enddate + "까지, " + left + "일 남음)")
				+ Server.el("coupon_cover_range", c.range)
				+ "<coupon>" + Server.el("cpn_name", c.name) + Server.el("cpn_enddate", c.enddate) + Server.el("cpn_leftdat", left) + "</coupon></coupon_list>");
		}
		return b.ToString();
	}

	// M02: menus. "1" is the library, "3" the home list for a guest (free books only: the app opens no other
	// book for a guest); other keys name a category,
	// a series, a book or a content; a category with no series or items yet has no menu (851). A
	// search lists the series (scope 2), the books (scope 1) or both (scope 0) whose name holds the
	// word.
	private static string m02(User user, string body)
	{
		string search = Server.tag(body, "search");
		if (search != null)
			return m02Search(user, search, Server.toInt(Server.tag(body, "scope")) ?? 0);

		string menu = Server.tag(body, "menu") ?? "";
		if (menu == "1")
			return ok(library());
		if (menu == "3")
			return ok(Server.cd("title", "추천 도서") + string.Concat(db.catalog.books.Where(bk => bk.home && db.isFree(bk)).Select(bk => bookItem(user, bk, "partlist"))));

		Category category = db.catalog.categories.Find(c => c.key == menu);
		if (category != null && category.type == "mainmenu" && category.series.Count == 0 && category.items.Count == 0)
			return fail("851", "메뉴가 없습니다 (" + menu + ").");
		if (category != null && category.type == "mainmenus")
			return ok(boxes(category));
		if (category != null)
			return ok(Server.cd("title", category.title) + string.Concat(category.series.Select(idx => seriesItem(db.getSeries(idx))))
				+ string.Concat(category.items.Select(it => "<menuitem>" + Server.cd("type", it.type) + Server.cd("key", it.key) + Server.cd("title", it.title) + Server.cd("image", it.image) + "</menuitem>")));

		int key = Server.toInt(menu) ?? 0;
		Series series = db.getSeries(key);
		if (series != null)
			return ok(Server.cd("title", series.name) + string.Concat(db.catalog.books.Where(bk => bk.series == key).Select(bk => bookItem(user, bk, "wordgroup"))));
		Content content = db.getContent(key);
		if (content != null)
			return ok(contentMenu(content));
		Book book = db.getBook(key);
		if (book != null)
			return ok(Server.cd("title", book.title) + bookItem(user, book, "wordgroup"));
		return fail("851", "메뉴가 없습니다 (" + menu + ").");
	}

	private static string m02Search(User user, string search, int scope)
	{
		string word = search.Trim().ToLower();
		StringBuilder b = new StringBuilder();
		if (scope == 2 || scope == 0)
			foreach (Series s in db.catalog.series.Where(s => s.name.ToLower().Contains(word)))
				b.Append(seriesItem(s));
		if (scope != 2)
			foreach (Book bk in db.catalog.books.Where(bk => bk.title.ToLower().Contains(word)))
				b.Append(bookItem(user, bk, "wordgroup"));
		if (word.Length == 0 || b.Length == 0)
			return fail("404", "'" + search + "'에 대한 검색 결과가 없습니다.");
		return ok(Server.cd("title", "'" + search + "' 검색 결과") + b);
	}

	// The library as a page of buttons (MenuD): the header image on each page, then the
	// categories that have no parent.
	private static string library()
	{
		List<Category> top = db.catalog.categories.FindAll(c => c.parent == null);
		int pages = top.Count == 0 ? 1 : top.Max(c => c.page) + 1;
		Library lib = db.catalog.library;
		StringBuilder b = new StringBuilder(Server.cd("menuidx", "1") + Server.cd("title", lib.title) + Server.cd("pagecnt", pages) + Server.cd("comment", lib.comment));
		for (int page = 0; page < pages; page++)
			b.Append(buttonItem("noaction", 0, "", lib.title, lib.header, 640, 80, page));
		for (int i = 0; i < top.Count; i++)
			b.Append(buttonItem(top[i].type, i + 1, top[i].key, top[i].title, top[i].image, top[i].x, top[i].y, top[i].page));
		return b.ToString();
	}

	private static string boxes(Category box)
	{
		List<Category> inner = db.catalog.categories.FindAll(c => c.parent == box.key);
		StringBuilder b = new StringBuilder(Server.cd("menuidx", box.key) + Server.cd("title", box.title) + Server.cd("pagecnt", 1) + Server.cd("comment", box.title));
		for (int i = 0; i < inner.Count; i++)
			b.Append(buttonItem(inner[i].type, i + 1, inner[i].key, inner[i].title, inner[i].image, inner[i].x, inner[i].y, 0));
		return b.ToString();
	}

	private static string buttonItem(string type, int seq, string key, string title, string image, int x, int y, int page)
	{
		return "<menuitem>" + Server.cd("type", type) + Server.cd("seq", seq) + Server.cd("key", key) + Server.cd("title", title) + Server.cd("image", image)
			+ Server.cd("data", "x=" + x + ";y=" + y + ";page=" + page + ";") + "</menuitem>";
	}

	private static string seriesItem(Series s)
	{
		return "<menuitem>" + Server.cd("type", "wordgroups") + Server.cd("key", s.idx) + Server.cd("title", s.name) + Server.cd("image", s.image) + "</menuitem>";
	}

	private static string bookItem(User user, Book book, string type)
	{
		StringBuilder b = new StringBuilder("<menuitem>" + Server.cd("type", type) + Server.cd("key", book.idx) + Server.cd("title", book.title) + Server.cd("image", book.image));
		if (!string.IsNullOrEmpty(book.price))
			b.Append(Server.cd("price", book.price));
		if (book.arlevel > 0)
			b.Append(Server.cd("arlevel", book.arlevel));
		if (user != null)
			b.Append(Server.cd("rate", db.bookRate(user.idx, book)));
		return b + "</menuitem>";
	}

	// A content as a menu: its background, then one item per slide, sentence or line of talk; a
	// web slide has its address for key.
	private static string contentMenu(Content content)
	{
		StringBuilder b = new StringBuilder(Server.cd("title", content.title));
		if (content.bg != null)
			b.Append("<bgitem>" + Server.cd("name", "bg" + content.conidx) + Server.cd("image", content.bg) + "</bgitem>");
		for (int i = 0; i < content.items.Count; i++)
		{
			ContentItem item = content.items[i];
			b.Append("<menuitem>" + Server.cd("type", item.type ?? "noaction") + Server.cd("key", item.url ?? (content.conidx * 100 + i + 1).ToString()));
			if (item.title != null) b.Append(Server.cd("title", item.title));
			if (item.image != null) b.Append(Server.cd("image", item.image));
			if (item.audio != null) b.Append(Server.cd("audio", item.audio));
			if (item.name != null) b.Append(Server.cd("name", item.name));
			if (item.text != null) b.Append(Server.cd("text", item.text));
			if (item.subtype != null) b.Append(Server.cd("subtype", item.subtype));
			b.Append("</menuitem>");
		}
		return b.ToString();
	}

	// M03: a login. With a password (group login) the id and password must match a data user;
	// without one (Google, Naver) the account is found by its id, or made on its first login.
	private static string m03(string body)
	{
		string id = Server.tag(body, "email");
		string passwd = Server.tag(body, "passwd");
		User user = db.getUserById(id);
		if (passwd != null || (user != null && user.password != null))
		{
			if (user == null || user.password != passwd)
				return fail("301", "아이디 또는 비밀번호가 맞지 않습니다.");
		}
		else if (user == null)
		{
			if (string.IsNullOrEmpty(id))
				return fail("302", "로그인 정보가 없습니다.");
			user = db.addUser(id, Server.tag(body, "name"), Server.tag(body, "icon"));
		}
		db.newSsid(user);
		return ok(userNode(user), "로그인 되었습니다.");
	}

	private static string m05(User user, string body)
	{
		string name = Server.tag(body, "name");
		string icon = Server.tag(body, "icon");
		if (!string.IsNullOrEmpty(name))
			user.name = name;
		if (!string.IsNullOrEmpty(icon))
			user.icon = icon;
		return ok("", "변경되었습니다.");
	}

	// C00: the products on sale; none while the setting SERVER_NO_PRODUCTS is set.
	private static string c00()
	{
		bool none = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SERVER_NO_PRODUCTS"));
		return ok("<prd_list>" + string.Concat(db.people.products.Where(p => !none).Select(p => "<prd>" + Server.el("prdcode", p.code) + Server.el("prdname", p.name) + Server.el("prdurl", p.url) + "</prd>")) + "</prd_list>");
	}

	// C01: an in-app purchase to record. No store is here to confirm it, so none is recorded and
	// nothing is granted.
	private static string c01(string body)
	{
		return fail("520", "구매 내역을 확인할 수 없습니다 (" + Server.tag(body, "sku") + ", " + Server.tag(body, "orderid") + ").");
	}

	// No coupon is ever accepted.
	private static string c02(string body)
	{
		string cpnno = (Server.tag(body, "cpnno") ?? "").Trim();
		return fail("510", cpnno.Length == 0 ? "쿠폰번호를 입력해 주세요." : "쿠폰번호 [" + cpnno + "]는 사용할 수 없는 쿠폰입니다.");
	}

	// W02: words join (mapmode 1) or leave (-1) the user's my-voca list. A list that changes no
	// word needs no login.
	private static string w02(User user, string body)
	{
		List<Dictionary<string, string>> maps = Server.elements(body, "word_map");
		if (maps.Count > 0 && user == null)
			return fail("300", "로그인이 필요합니다.");
		HashSet<int> known = new HashSet<int>(db.catalog.books.SelectMany(b => b.parts).SelectMany(p => p.words).Select(w => w.idx));
		foreach (Dictionary<string, string> map in maps)
			if (!known.Contains(Server.toInt(map["wordidx"]) ?? 0))
				return fail("404", "단어 정보를 찾을 수 없습니다.");
		foreach (Dictionary<string, string> map in maps)
		{
			int word = Server.toInt(map["wordidx"]).Value;
			if (map["mapmode"] == "1")
				user.voca.Add(word);
			else
				user.voca.Remove(word);
		}
		return ok("");
	}

	// L01: sets (duration in days) or removes (duration -1) goals, for the user or a learner of
	// theirs. A paid book is never set.
	private static string l01(User user, string body)
	{
		List<Dictionary<string, string>> maps = Server.elements(body, "map");
		foreach (Dictionary<string, string> map in maps)
		{
			int stu = Server.toInt(map["stuidx"]) ?? 0;
			Book book = db.getBook(Server.toInt(map["bookidx"]) ?? 0);
			if (stu != user.idx && !db.people.links.Exists(l => l.tch == user.idx && l.stu == stu && !l.wait))
				return fail("403", "목표를 설정할 수 없는 학습자입니다.");
			if (book == null)
				return fail("404", "책 정보를 찾을 수 없습니다.");
			if ((Server.toInt(map["duration"]) ?? 0) >= 0 && db.isPaid(book))
				return fail("402", "유료 사용자만 수강가능합니다.");
		}
		foreach (Dictionary<string, string> map in maps)
		{
			User stu = db.getUser(Server.toInt(map["stuidx"]));
			int bookidx = Server.toInt(map["bookidx"]).Value;
			int duration = Server.toInt(map["duration"]) ?? 0;
			Goal goal = stu.goals.Find(g => g.bookidx == bookidx);
			if (duration < 0)
			{
				stu.goals.Remove(goal);
				continue;
			}
			if (goal == null)
			{
				goal = new Goal { bookidx = bookidx };
				stu.goals.Add(goal);
			}
			if (stu != user)
				goal.tchidx = user.idx;
			goal.enddate = DateTime.Today.AddDays(duration).ToString("yyyy-MM-dd");
		}
		return ok("", maps.TrueForAll(m => (Server.toInt(m["duration"]) ?? 0) < 0) ? "책을 넣어두었습니다." : "학습목표가 설정되었습니다.");
	}

	// The learners an educator sees: the linked ones who accepted.
	private static List<User> learners(User user)
	{
		return db.linksOfTeacher(user.idx).Where(l => !l.wait).Select(l => db.getUser(l.stu)).Where(u => u != null).ToList();
	}

	private class GoalRow
	{
		public User stu;
		public Goal goal;
		public Book book;
		public int rate, studymin;
		public string status;
	}

	// L02: the goals of one learner (stuidx) or of all the user's learners (stuidx 0).
	private static string l02(User user, string body)
	{
		int stuidx = Server.toInt(Server.tag(body, "stuidx")) ?? user.idx;
		List<User> students = stuidx == 0 ? learners(user) : new List<User> { db.getUser(stuidx) };
		if (students.Contains(null) || (stuidx != 0 && stuidx != user.idx && !learners(user).Exists(u => u.idx == stuidx)))
			return fail("403", "조회할 수 없는 학습자입니다.");

		List<GoalRow> rows = new List<GoalRow>();
		foreach (User stu in students)
		{
			foreach (Goal goal in stu.goals)
			{
				Book book = db.getBook(goal.bookidx);
				if (book == null)
					continue;
				GoalRow row = new GoalRow { stu = stu, goal = goal, book = book, rate = db.bookRate(stu.idx, book) };
				row.studymin = stu.records.Where(r => r.bookidx == book.idx).Sum(r => r.minutes);
				row.status = row.rate == 100 ? "DONE" : DateTime.Parse(goal.enddate) < DateTime.Today ? "LATE" : "ING";
				rows.Add(row);
			}
		}
		string gstatus = Server.tag(body, "gstatus") ?? "ALL";
		if (gstatus != "ALL")
			rows = rows.FindAll(r => r.status == gstatus);
		switch (Server.tag(body, "sortfield"))
		{
			case "BOOKNAME": rows = rows.OrderBy(r => r.book.title).ToList(); break;
			case "WORDCNT": rows = rows.OrderBy(r => db.wordCount(r.book)).ToList(); break;
			case "STUDYMIN": rows = rows.OrderBy(r => r.studymin).ToList(); break;
			default: rows = rows.OrderBy(r => r.goal.enddate).ToList(); break;
		}
		if (Server.tag(body, "sortorder") == "DESC")
			rows.Reverse();

		StringBuilder b = new StringBuilder();
		if (Server.tag(body, "goal_summary_req") == "YES")
		{
			int books = students.SelectMany(s => s.records).Select(r => r.bookidx).Distinct().Count();
			b.Append("<goal_summary>" + Server.el("summary_title", daysSince(user.joined) + "일간 " + books + "개의 책을 학습했습니다") + "</goal_summary>");
		}
		if (Server.tag(body, "study_summary_req") == "YES")
			b.Append(studySummary(user, students.SelectMany(s => s.records).ToList(), students.Count));
		b.Append("<goal_list>");
		foreach (GoalRow row in rows)
		{
			Link link = db.people.links.Find(l => l.tch == row.goal.tchidx && l.stu == row.stu.idx);
			User tch = db.getUser(row.goal.tchidx);
			b.Append("<goal>" + Server.el("stuidx", row.stu.idx) + Server.el("tchidx", row.goal.tchidx) + Server.el("bookidx", row.book.idx)
				+ Server.el("bookname", row.book.title) + Server.el("bookicon", row.book.image)
				+ Server.el("tchnick", link != null ? link.tchnick : tch != null ? tch.name : "")
				+ Server.el("enddate", row.goal.enddate) + Server.el("rate", row.rate) + Server.el("wordcnt", db.wordCount(row.book))
				+ Server.el("studywordcnt", db.knownWords(row.stu.idx, row.book)) + Server.el("studymin", row.studymin)
				+ Server.el("gstatus", row.status) + "</goal>");
		}
		return ok(b + "</goal_list>");
	}

	private static int daysSince(string date)
	{
		return date == null ? 0 : Math.Max(0, (DateTime.Today - DateTime.Parse(date)).Days);
	}

	private static string studySummary(User user, List<Record> records, int stuCount)
	{
		DateTime joined = user.joined == null ? DateTime.Today : DateTime.Parse(user.joined);
		int months = (DateTime.Today.Year - joined.Year) * 12 + DateTime.Today.Month - joined.Month;
		if (DateTime.Today.Day < joined.Day)
			months--;
		months = Math.Max(0, months);
		int days = (DateTime.Today - joined.AddMonths(months)).Days;
		return "<study_summary>" + Server.el("months_after_stddt", months) + Server.el("days_after_stddt", Math.Max(0, days))
			+ Server.el("book_cnt", records.Select(r => r.bookidx).Distinct().Count()) + Server.el("word_cnt", records.Sum(r => r.words))
			+ Server.el("studymin_sum", records.Sum(r => r.minutes)) + Server.el("stu_cnt", stuCount) + "</study_summary>";
	}

	// L03: the user's educators and their own study figures for today and in total.
	private static string l03(User user)
	{
		StringBuilder b = new StringBuilder();
		string day = Server.today();
		foreach (string prefix in new string[] { "today_", "total_" })
		{
			List<Record> records = user.records.FindAll(r => prefix == "total_" || r.date == day);
			b.Append(Server.el(prefix + "wordcnt", records.Sum(r => r.words)) + Server.el(prefix + "bookcnt", records.Select(r => r.bookidx).Distinct().Count())
				+ Server.el(prefix + "studymin", records.Sum(r => r.minutes)));
		}
		b.Append("<tch_list>");
		foreach (Link link in db.linksOfLearner(user.idx).Where(l => !l.wait))
		{
			User tch = db.getUser(link.tch);
			if (tch != null)
				b.Append("<tch>" + Server.el("tchidx", tch.idx) + Server.el("tchemail", tch.id) + Server.el("tchnick", link.tchnick ?? tch.name) + Server.el("tchicon", tch.icon) + "</tch>");
		}
		return ok(b + "</tch_list>");
	}

	// L05: a book's parts, videos and contents, with the user's progress in each part; canbookmark
	// tells that the book is one of the user's goals, which the app may then put away (L01 -1).
	private static string l05(User user, string body)
	{
		Book book = db.getBook(Server.toInt(Server.tag(body, "bookidx")) ?? 0);
		if (book == null)
			return fail("404", "책 정보를 찾을 수 없습니다.");
		int uid = user == null ? 0 : user.idx;
		Series series = db.getSeries(book.series);
		StringBuilder b = new StringBuilder("<book_info>" + Server.el("bookname", book.title) + Server.el("seriesname", series == null ? "" : series.name)
			+ Server.el("seriesidx", book.series) + Server.el("partcnt", book.parts.Count) + Server.el("wordcnt", db.wordCount(book))
			+ Server.el("arlevel", book.arlevel) + Server.el("lexile", book.lexile) + Server.el("rate", db.bookRate(uid, book))
			+ Server.el("canbookmark", user != null && user.goals.Exists(g => g.bookidx == book.idx) ? "true" : "false") + "</book_info>");
		b.Append("<part_list>");
		foreach (Part part in book.parts)
		{
			Progress p = db.getProgress(uid, part.idx, false);
			b.Append("<part>" + Server.el("partidx", part.idx) + Server.el("seq", part.seq) + Server.el("name", part.name) + Server.el("basicstatus", part.status ?? "P")
				+ Server.el("wordlist", string.Join(",", part.words.Select(w => w.text))) + Server.el("rate", db.partRate(uid, part))
				+ Server.el("grade", part.grade) + Server.el("restudy", p != null && p.tests > 0 ? "Y" : "N") + "</part>");
		}
		b.Append("</part_list><video_list>");
		foreach (Video video in book.videos)
			b.Append("<video>" + Server.el("name", video.name) + Server.el("url", video.url) + "</video>");
		b.Append("</video_list><con_list>");
		foreach (BookContent bc in book.contents)
		{
			Content content = db.getContent(bc.conidx);
			if (content != null)
				b.Append("<con>" + Server.el("no", bc.no) + Server.el("name", content.title) + Server.el("conidx", content.conidx) + Server.el("menutype", content.menutype) + "</con>");
		}
		return ok(b + "</con_list>");
	}

	private static string month(string date)
	{
		return date.Substring(0, 7);
	}

	// L06: study records by month, the user's own (STU) or their learners' (TCH).
	private static string l06(User user, string body)
	{
		List<User> students = Server.tag(body, "usertype") == "TCH" ? learners(user) : new List<User> { user };
		var rows = students.SelectMany(s => s.records.Select(r => new { stu = s, rec = r })).GroupBy(x => month(x.rec.date)).OrderBy(g => g.Key).ToList();
		if (Server.tag(body, "sortorder") != "ASC")
			rows.Reverse();
		StringBuilder b = new StringBuilder(studySummary(user, students.SelectMany(s => s.records).ToList(), students.Count));
		b.Append("<month_list>");
		foreach (var g in rows)
		{
			DateTime first = DateTime.Parse(g.Key + "-01");
			b.Append("<month>" + Server.el("month_name", g.Key) + Server.el("month_name_string", first.Year + "년 " + first.Month + "월")
				+ Server.el("stu_cnt", g.Select(x => x.stu.idx).Distinct().Count()) + Server.el("book_cnt", g.Select(x => x.rec.bookidx).Distinct().Count())
				+ Server.el("word_cnt", g.Sum(x => x.rec.words)) + Server.el("studymin_sum", g.Sum(x => x.rec.minutes)) + "</month>");
		}
		return ok(b + "</month_list>");
	}

	// L07: one month of the user's learners, one row per learner who studied in it.
	private static string l07(User user, string body)
	{
		string name = Server.tag(body, "month_name") ?? "";
		StringBuilder b = new StringBuilder("<month_list>");
		List<Link> links = db.linksOfTeacher(user.idx).Where(l => !l.wait && db.getUser(l.stu) != null).OrderBy(l => l.stunick ?? db.getUser(l.stu).name).ToList();
		if (Server.tag(body, "sortorder") == "DESC")
			links.Reverse();
		foreach (Link link in links)
		{
			User stu = db.getUser(link.stu);
			List<Record> records = stu.records.FindAll(r => month(r.date) == name);
			if (records.Count > 0)
				b.Append("<month>" + Server.el("stuname", link.stunick ?? stu.name) + Server.el("stuidx", stu.idx)
					+ Server.el("book_cnt", records.Select(r => r.bookidx).Distinct().Count()) + Server.el("word_cnt", records.Sum(r => r.words))
					+ Server.el("studymin_sum", records.Sum(r => r.minutes)) + "</month>");
		}
		return ok(b + "</month_list>");
	}

	private static string a01(User user)
	{
		StringBuilder b = new StringBuilder("<alarm_list>");
		foreach (Alarm alarm in user.alarms)
		{
			b.Append("<alarm>" + Server.el("alarmidx", alarm.idx) + Server.el("title", alarm.title) + Server.el("text", alarm.text));
			foreach (AlarmButton btn in alarm.buttons)
				b.Append("<btn name=\"" + Server.esc(btn.name) + "\" label=\"" + Server.esc(btn.label) + "\""
					+ (btn.inputtitle == null ? "" : " inputtitle=\"" + Server.esc(btn.inputtitle) + "\"")
					+ (btn.inputlabel == null ? "" : " inputlabel=\"" + Server.esc(btn.inputlabel) + "\"") + "/>");
			b.Append("</alarm>");
		}
		return ok(b + "</alarm_list>");
	}

	// A02: the answer to an alarm. For a link request the first button accepts (its value is the
	// name the receiver gives the other side) and the other refuses.
	private static string a02(User user, string body)
	{
		Alarm alarm = user.alarms.Find(a => a.idx == Server.toInt(Server.tag(body, "alarmidx")));
		if (alarm == null)
			return fail("404", "알림을 찾을 수 없습니다.");
		user.alarms.Remove(alarm);
		Link link = db.people.links.Find(l => l.tch == alarm.tch && l.stu == alarm.stu);
		if (link != null && alarm.buttons.Count > 0 && Server.tag(body, "btnname") == alarm.buttons[0].name)
		{
			string nick = Server.tag(body, "btnvalue");
			link.wait = false;
			if (!string.IsNullOrEmpty(nick) && user.idx == link.tch)
				link.stunick = nick;
			else if (!string.IsNullOrEmpty(nick))
				link.tchnick = nick;
		}
		else if (link != null && link.wait)
			db.people.links.Remove(link);
		return ok("");
	}

	// The user named by id whom the user may link as an educator (TCH) or a learner (others).
	private static string findToLink(User user, string usertype, string id, out User target)
	{
		target = db.getUserById(id);
		if (target == null)
			return fail("401", "입력하신 ID를 찾을 수 없습니다.");
		if (target == user)
			return fail("402", "본인의 ID는 추가할 수 없습니다.");
		int tch = usertype == "TCH" ? target.idx : user.idx, stu = usertype == "TCH" ? user.idx : target.idx;
		if (db.people.links.Exists(l => l.tch == tch && l.stu == stu))
			return fail("403", "이미 연결된 ID입니다.");
		return null;
	}

	private static string a03(User user, string body)
	{
		User target;
		return findToLink(user, Server.tag(body, "usertype"), Server.tag(body, "email"), out target) ?? ok(Server.el("useridx", target.idx));
	}

	private static int nextAlarmIdx()
	{
		return db.people.users.SelectMany(u => u.alarms).Select(a => a.idx).DefaultIfEmpty(0).Max() + 1;
	}

	// A04: NEW links the user to an educator (TCH, at once, with a notice to them) or to a learner
	// (waiting until the learner accepts the alarm sent to them); MOD renames, DEL removes a link.
	private static string a04(User user, string body)
	{
		string usertype = Server.tag(body, "usertype");
		string nick = Server.tag(body, "nick");
		bool asTeacher = usertype == "TCH";
		if (Server.tag(body, "editmode") == "NEW")
		{
			User target;
			string error = findToLink(user, usertype, Server.tag(body, "email"), out target);
			if (error != null)
				return error;
			if (asTeacher)
			{
				db.people.links.Add(new Link { tch = target.idx, stu = user.idx, tchnick = nick, stunick = user.name });
				target.alarms.Add(new Alarm { idx = nextAlarmIdx(), title = "학습자 연결 알림", text = user.name + "님께서 회원님을 선생님으로 추가하셨습니다.",
					buttons = { new AlarmButton { name = "ok", label = "확인" } } });
			}
			else
			{
				db.people.links.Add(new Link { tch = user.idx, stu = target.idx, tchnick = user.name, stunick = nick, wait = true });
				target.alarms.Add(new Alarm { idx = nextAlarmIdx(), tch = user.idx, stu = target.idx, title = "선생님 추가를 요청합니다",
					text = user.name + "님께서 학습자 연결을 요청하셨습니다.=n수락하시겠습니까?",
					buttons = { new AlarmButton { name = "accept", label = "수락", inputtitle = "선생님 닉네임", inputlabel = "닉네임" }, new AlarmButton { name = "reject", label = "거절" } } });
			}
			return ok("", "추가되었습니다.");
		}
		int other = Server.toInt(Server.tag(body, "targetidx")) ?? 0;
		Link link = db.people.links.Find(l => asTeacher ? l.tch == other && l.stu == user.idx : l.tch == user.idx && l.stu == other);
		if (link == null)
			return fail("404", "연결된 사용자가 아닙니다.");
		if (Server.tag(body, "editmode") == "DEL")
		{
			db.people.links.Remove(link);
			foreach (User u in db.people.users)
				u.alarms.RemoveAll(a => a.tch == link.tch && a.stu == link.stu);
			return ok("", "삭제되었습니다.");
		}
		if (asTeacher)
			link.tchnick = nick;
		else
			link.stunick = nick;
		return ok("", "변경되었습니다.");
	}

	// A05: the user's learners (STU) or educators (TCH), filtered by waiting state.
	private static string a05(User user, string body)
	{
		string usertype = Server.tag(body, "usertype") == "TCH" ? "TCH" : "STU";
		string waitmode = Server.tag(body, "waitmode") ?? "ALL";
		StringBuilder b = new StringBuilder("<user_list>");
		foreach (Link link in usertype == "STU" ? db.linksOfTeacher(user.idx) : db.linksOfLearner(user.idx))
		{
			string state = link.wait ? "WAIT" : "DONE";
			User other = db.getUser(usertype == "STU" ? link.stu : link.tch);
			if (other == null || (waitmode != "ALL" && waitmode != state))
				continue;
			b.Append("<user>" + Server.el("useridx", other.idx) + Server.el("usertype", usertype) + Server.el("waitmode", state) + Server.el("email", other.id)
				+ Server.el("nick", (usertype == "STU" ? link.stunick : link.tchnick) ?? other.name) + Server.el("icon", other.icon) + "</user>");
		}
		return ok(b + "</user_list>");
	}
}
