// Stand-in for the app's content server: the lesson calls. P01 builds the lesson content of a part
// from its words; P02, P03 and P04 report what the learner did and are kept as progress, points and
// study records; a test-course part and an INI lesson are played from their scripts in data/scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

public static class Lessons
{
	private static Store db
	{
		get { return Server.store; }
	}

	private static readonly Dictionary<string, int> studyTypes = new Dictionary<string, int> {
		{ "situation", 1 }, { "image", 2 }, { "onecut", 3 }, { "snt1", 4 }, { "etymology", 5 }, { "eng2eng", 6 } };

	private static string response(string code, string message, string rest)
	{
		return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n<XmlResponse><ServiceError>" + Server.el("code", code) + Server.el("message", message)
			+ "</ServiceError>" + rest + "</XmlResponse>";
	}

	// P01: the words of the part, each with its own kind of content and its media paths.
	public static string p01(string xml)
	{
		int uid = Server.toInt(Server.tag(xml, "uid")) ?? 999;
		int pidx = Server.toInt(Server.tag(xml, "pidx")) ?? 0;
		Part part = db.getPart(pidx);
		if (part == null)
			return response("1", "학습 정보를 찾을 수 없습니다 (" + pidx + ").", "<RequestInfo>" + Server.el("uid", uid) + "</RequestInfo>");
		Book book = db.getBookOfPart(pidx);
		User user = db.getUser(uid);
		int points = user == null ? 0 : user.points;

		StringBuilder b = new StringBuilder("<StudyStatus>" + Server.el("lessonIDX", book.idx) + Server.el("lessonTitle", book.title)
			+ Server.el("partIDX", part.idx) + Server.el("partTitle", part.name) + Server.el("userLevel", 1 + points / 100)
			+ Server.el("achievementPoint", points) + "</StudyStatus>");
		b.Append("<Basic><Conf>" + Server.el("isVirtualKeyboard", "false") + Server.el("isShortAnswer", "false") + Server.el("precheck_choice", "false")
			+ Server.el("is_my_wordset", "true") + "</Conf><Words>");
		foreach (Word word in part.words)
			b.Append(wordXml(book, word));
		b.Append("</Words></Basic>");
		return response("0", "OK", b.ToString());
	}

	private static string wordXml(Book book, Word w)
	{
		string id = w.idx.ToString();
		int studyType;
		studyTypes.TryGetValue(w.type ?? "", out studyType);
		StringBuilder b = new StringBuilder("<word isReview=\"false\" studyType=\"" + studyType + "\" spelling=\"false\">");
		b.Append("<entryInfos>" + Server.el("ENT_idx", w.idx) + Server.el("ENT_text", w.text) + Server.el("ENT_meaning", w.meaning)
			+ Server.el("ENT_description", w.description) + Server.el("ENT_shortMeaning", w.shortMeaning ?? w.meaning) + "</entryInfos>");
		b.Append("<pronunciations><pronunciation>" + Server.el("PRO_idx", w.idx) + Server.el("PRO_url", sound(id)) + "</pronunciation></pronunciations>");

		List<Word> others = wrongChoices(book, w);
		b.Append("<wrongAnswers>" + string.Concat(others.Select(o => Server.el("WEN", o.text))) + string.Concat(others.Select(o => Server.el("WKO", o.shortMeaning ?? o.meaning))) + "</wrongAnswers>");

		// The word's own sentences and images come before those of its riddle, since the app takes
		// the first ones it finds in the word.
		if ((w.type == "onecut" || w.type == "snt1") && w.sentence != null)
			b.Append("<sentences>" + sentence("sentence", w.idx * 10 + 1, w.sentence, id + "_snt") + "</sentences>");
		if (w.type == "image")
		{
			b.Append("<images>");
			for (int n = 1; n <= Math.Max(1, w.images); n++)
				b.Append("<image>" + Server.el("IMG_idx", w.idx * 10 + n) + Server.el("IMG_seq", n) + Server.el("IMG_url", image(id + "_" + n)) + "</image>");
			b.Append("</images>");
		}
		if (w.type == "situation")
			b.Append("<situatedLearnings><situatedLearning>" + Server.el("SIT_idx", w.idx) + Server.el("SIT_url", "/CONTENTS/movie/" + id + ".mp4")
				+ Server.el("IMG_url", image(id + "_sit")) + "</situatedLearning></situatedLearnings>");
		if (w.type == "eng2eng" && w.eng2eng != null)
			b.Append("<eng2engStudy>" + Server.el("definition", w.eng2eng.definition) + Server.el("synonyms", w.eng2eng.synonyms)
				+ Server.el("IMG_idx", w.idx) + Server.el("IMG_url", image(id + "_e2e")) + "<sounds>" + Server.el("SNT_sound", sound(id + "_e2e")) + "</sounds>"
				+ "<sentence>" + Server.el("SNT_IMG_idx", w.idx) + Server.el("SNT_IMG_url", image(id + "_e2e_snt")) + Server.el("SNT_text", w.eng2eng.sentence.text)
				+ Server.el("SNT_meaning", w.eng2eng.sentence.meaning) + Server.el("SNT_sound", sound(id + "_e2e_snt")) + "</sentence></eng2engStudy>");
		if (w.etymology != null)
			b.Append(etymology(w));
		if (w.whoami != null)
		{
			b.Append("<whoami><sentences>");
			for (int i = 0; i < w.whoami.Count; i++)
				b.Append(sentence("sentence", w.idx * 10 + 5 + i, w.whoami[i], id + "_who" + (i + 1)));
			b.Append("</sentences><images><image>" + Server.el("IMG_idx", w.idx * 10 + 9) + Server.el("IMG_seq", 1) + Server.el("IMG_url", image(id + "_who"))
				+ "</image></images></whoami>");
		}
		if (w.collocations != null)
		{
			b.Append("<collocations>");
			for (int i = 0; i < w.collocations.Count; i++)
				b.Append(sentence("collocation", w.idx * 100 + 50 + i, w.collocations[i], id + "_col" + (i + 1), 2));
			b.Append("</collocations>");
		}
		return b + "</word>";
	}

	private static string sound(string name)
	{
		return "/CONTENTS/sound/" + name + ".mp3";
	}

	private static string image(string name)
	{
		return "/CONTENTS/image/" + name + ".png";
	}

	// A collocation has two sounds: the app plays the first on its page and moves on when the
	// second, played over the shown words, ends.
	private static string sentence(string tag, int idx, Sentence s, string media, int sounds = 1)
	{
		StringBuilder b = new StringBuilder();
		for (int n = 1; n <= sounds; n++)
			b.Append("<SNT_sound>" + Server.el("SNT_sound_idx", n) + Server.el("SNT_sound_url", sound(n == 1 ? media : media + "_" + n)) + "</SNT_sound>");
		return "<" + tag + " SNT_type=\"1\">" + Server.el("SNT_idx", idx) + Server.el("SNT_text", s.text) + Server.el("SNT_meaning", s.meaning)
			+ "<SNT_sounds>" + b + "</SNT_sounds>"
			+ "<SNT_IMGs><SNT_IMG>" + Server.el("SNT_IMG_idx", 1) + Server.el("SNT_IMG_url", image(media)) + "</SNT_IMG></SNT_IMGs></" + tag + ">";
	}

	private static string etymology(Word w)
	{
		StringBuilder b = new StringBuilder("<etymology><ETY_parts>");
		for (int k = 0; k < w.etymology.parts.Count; k++)
		{
			Morpheme m = w.etymology.parts[k];
			string media = w.idx + "_ety" + (k + 1);
			b.Append("<ETY_part><ETY_infos>" + Server.el("ETY_text", m.text) + Server.el("ETY_meaning", m.meaning) + Server.el("ETY_narration_url", sound(media))
				+ Server.el("ETY_narration_duration", 1500) + "</ETY_infos>");
			if (m.chinese != null)
				b.Append("<ETY_chineses><ETY_chinese>" + Server.el("ETY_chinese_idx", k + 1) + Server.el("ETY_chinese_text", m.chinese)
					+ Server.el("ETY_chinese_meaning", m.chineseMeaning) + "</ETY_chinese>" + Server.el("ETY_chinese_narration", m.chineseMeaning)
					+ Server.el("ETY_chinese_narration_url", sound(media + "_cn")) + Server.el("ETY_chinese_narration_duration", 1500) + "</ETY_chineses>");
			b.Append("<ETY_multi type=\"img\">" + Server.el("ETY_img_url", image(media)) + Server.el("ETY_img_bgm_duration", 2000) + "</ETY_multi><ETY_siblinges>");
			for (int s = 0; s < m.siblings.Count; s++)
				b.Append("<ETY_sibling>" + Server.el("ETY_sibling_idx", s + 1) + Server.el("ETY_sibling_text", m.siblings[s].text)
					+ Server.el("ETY_sibling_meaning", m.siblings[s].meaning) + Server.el("ETY_sibling_sound_url", sound(media + "_" + (s + 1))) + "</ETY_sibling>");
			b.Append("</ETY_siblinges></ETY_part>");
		}
		return b + "</ETY_parts><ETY_summary>" + Server.el("ETY_summary_meaning", w.etymology.summary)
			+ Server.el("ETY_summary_narration_url", sound(w.idx + "_ety")) + "</ETY_summary></etymology>";
	}

	// Three other words for the quizzes: the ones after this word in its book, then in the other
	// books.
	private static List<Word> wrongChoices(Book book, Word w)
	{
		List<Word> pool = book.parts.SelectMany(p => p.words).Where(o => o.idx != w.idx).ToList();
		pool.AddRange(db.catalog.books.Where(bk => bk != book).SelectMany(bk => bk.parts).SelectMany(p => p.words));
		int start = book.parts.SelectMany(p => p.words).ToList().IndexOf(w);
		List<Word> list = new List<Word>();
		for (int i = 0; i < pool.Count && list.Count < 3; i++)
		{
			Word o = pool[(start + i) % pool.Count];
			if (!list.Exists(x => x.text == o.text) && o.text != w.text)
				list.Add(o);
		}
		return list;
	}

	// P02 (precheck), P03 (guess and check), P04 (basic test) and P08: known words, points, and
	// for a basic test the end of the part and a study record.
	public static string result(string kind, string xml)
	{
		int uid = Server.toInt(Server.tag(xml, "uid")) ?? 999;
		int pidx = Server.toInt(Server.tag(xml, "pidx")) ?? 0;
		string info = "<RequestInfo>" + Server.el("uid", uid) + "</RequestInfo>";
		Part part = db.getPart(pidx);
		if (part == null)
			return response("1", "학습 정보를 찾을 수 없습니다 (" + pidx + ").", info);

		Progress progress = db.getProgress(uid, pidx, true);
		List<string> words = Server.tags(xml, "word", true);
		foreach (string word in words)
		{
			int? entidx = Server.toInt(Server.tag(word, "entidx"));
			string pass = kind == "p02" ? Server.tag(word, "co") : kind == "p03" ? Server.tag(word, "gco") : kind == "p04" ? "0" : null;
			if (entidx != null && pass == "0" && part.words.Exists(w => w.idx == entidx))
				progress.known.Add(entidx.Value);
		}
		User user = db.getUser(uid);
		if (user != null)
			user.points += Server.toInt(Server.tag(xml, "pup")) ?? 0;
		if (kind == "p04")
		{
			progress.tests++;
			if (user != null)
				user.records.Add(new Record { date = Server.today(), bookidx = db.getBookOfPart(pidx).idx, words = words.Count,
					minutes = Math.Max(1, (int)(DateTime.Now - progress.start).TotalMinutes) });
			progress.start = DateTime.Now;
		}
		return response("0", "OK", info);
	}

	// An INI lesson script (an INI menu item's address ends in its file name), or null when there is
	// none.
	public static string ini(string name)
	{
		string file = Path.Combine(Path.Combine(db.dir, "scripts"), name);
		return File.Exists(file) ? File.ReadAllText(file) : null;
	}

	// The script of a test-course part, or null when the index names none.
	public static string script(string idx)
	{
		Part part = db.getPart(Server.toInt(idx) ?? 0);
		if (part == null || part.script == null || !idx.StartsWith("9"))
			return null;
		return File.ReadAllText(Path.Combine(db.dir, "scripts", part.script));
	}
}
