// Stand-in for the app's content server: the data it serves, read from data/catalog.json and
// data/people.json, and the state the requests change, kept in memory for the run.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

public class Catalog
{
	public Library library;
	public List<Category> categories = new List<Category>();
	public List<Series> series = new List<Series>();
	public List<Book> books = new List<Book>();
	public List<Content> contents = new List<Content>();
}

public class Library
{
	public string title, comment, header;
}

// type "mainmenu" lists the series in it, then its items; "mainmenus" is a box of the categories whose
// parent it is.
public class Category
{
	public string key, type, title, image, parent;
	public int x, y, page;
	public List<int> series = new List<int>();
	public List<CategoryItem> items = new List<CategoryItem>();
}

// A lesson item of a category: type course, ini (key: the script's address), demo (key: the lesson
// file in the app's Resources) or folder (key: a category of type folder, whose items are its rows).
public class CategoryItem
{
	public string type, key, title, image;
}

public class Series
{
	public int idx;
	public string name, image;
}

// price: none or "0" is free, "-..." is unlocked, anything else is paid.
public class Book
{
	public int idx, series;
	public string title, image, price, lexile;
	public float arlevel;
	public bool home;
	public List<Part> parts = new List<Part>();
	public List<BookContent> contents = new List<BookContent>();
	public List<Video> videos = new List<Video>();
}

// A part whose idx starts with 9 is a test course played from its script file.
public class Part
{
	public int idx, seq;
	public string name, status, grade, script;
	public List<Word> words = new List<Word>();
}

// type: situation, image, onecut, snt1, etymology or eng2eng.
public class Word
{
	public int idx, images;
	public string text, meaning, shortMeaning, description, type;
	public Sentence sentence;
	public Etymology etymology;
	public Eng2eng eng2eng;
	public List<Sentence> whoami;
	public List<Sentence> collocations;
}

public class Sentence
{
	public string text, meaning;
}

public class Etymology
{
	public List<Morpheme> parts = new List<Morpheme>();
	public string summary;
}

public class Morpheme
{
	public string text, meaning, chinese, chineseMeaning;
	public List<Sentence> siblings = new List<Sentence>();
}

public class Eng2eng
{
	public string definition, synonyms;
	public Sentence sentence;
}

public class BookContent
{
	public int no, conidx;
}

public class Video
{
	public string name, url;
}

// menutype: slideset, apptext, sntset or talkset.
public class Content
{
	public int conidx;
	public string menutype, title, bg;
	public List<ContentItem> items = new List<ContentItem>();
}

// A slide with a url is a web item (type webapp or url) that opens that address.
public class ContentItem
{
	public string title, image, audio, name, text, subtype, type, url;
}

public class People
{
	public List<User> users = new List<User>();
	public List<Link> links = new List<Link>();
	public List<Product> products = new List<Product>();
	public Notice upgrade;
}

public class User
{
	public int idx;
	public string id, password, name, icon, joined;
	public List<Coupon> coupons = new List<Coupon>();
	public List<Plan> plans = new List<Plan>();
	public List<Goal> goals = new List<Goal>();
	public List<Alarm> alarms = new List<Alarm>();
	public List<Record> records = new List<Record>();
	public List<Recommend> recommends = new List<Recommend>();
	[JsonIgnore] public string ssid;
	[JsonIgnore] public int points;
	[JsonIgnore] public HashSet<int> voca = new HashSet<int>();
}

public class Coupon
{
	public string name, range, enddate;
}

public class Plan
{
	public string name, enddate;
}

public class Goal
{
	public int bookidx, tchidx;
	public string enddate;
}

// An alarm with tch and stu set asks its receiver to accept the link between them.
public class Alarm
{
	public int idx, tch, stu;
	public string title, text;
	public List<AlarmButton> buttons = new List<AlarmButton>();
}

public class AlarmButton
{
	public string name, label, inputtitle, inputlabel;
}

public class Record
{
	public string date;
	public int bookidx, words, minutes;
}

public class Recommend
{
	public string name, date;
	public int year;
}

// tchnick is the name the learner gives the educator, stunick the one the educator gives the learner.
public class Link
{
	public int tch, stu;
	public string tchnick, stunick;
	public bool wait;
}

public class Product
{
	public string code, name, url;
}

public class Notice
{
	public string title, msg;
}

// What a learner has done in one part during this run.
public class Progress
{
	public HashSet<int> known = new HashSet<int>();
	public int tests;
	public DateTime start = DateTime.Now;
}

public class Store
{
	public string dir;
	public Catalog catalog;
	public People people;
	public Dictionary<string, Progress> progress = new Dictionary<string, Progress>();
	private int ssidCount;

	public Store(string dir)
	{
		this.dir = dir;
		catalog = JsonConvert.DeserializeObject<Catalog>(File.ReadAllText(Path.Combine(dir, "catalog.json")));
		people = JsonConvert.DeserializeObject<People>(File.ReadAllText(Path.Combine(dir, "people.json")));
	}

	public Book getBook(int idx)
	{
		return catalog.books.Find(b => b.idx == idx);
	}

	public Series getSeries(int idx)
	{
		return catalog.series.Find(s => s.idx == idx);
	}

	public Content getContent(int conidx)
	{
		return catalog.contents.Find(c => c.conidx == conidx);
	}

	public Book getBookOfPart(int pidx)
	{
		return catalog.books.Find(b => b.parts.Exists(p => p.idx == pidx));
	}

	public Part getPart(int pidx)
	{
		Book book = getBookOfPart(pidx);
		return book == null ? null : book.parts.Find(p => p.idx == pidx);
	}

	public User getUser(int? idx)
	{
		return idx == null ? null : people.users.Find(u => u.idx == idx);
	}

	public User getUserById(string id)
	{
		return id == null ? null : people.users.Find(u => u.id == id);
	}

	public User addUser(string id, string name, string icon)
	{
		int idx = 1001;
		foreach (User u in people.users)
			idx = Math.Max(idx, u.idx + 1);
		User user = new User { idx = idx, id = id, name = string.IsNullOrEmpty(name) ? id : name, icon = string.IsNullOrEmpty(icon) ? "1" : icon, joined = DateTime.Today.ToString("yyyy-MM-dd") };
		people.users.Add(user);
		return user;
	}

	public string newSsid(User user)
	{
		user.ssid = "S" + user.idx + "-" + (++ssidCount);
		return user.ssid;
	}

	public bool isFree(Book book)
	{
		return string.IsNullOrEmpty(book.price) || book.price == "0";
	}

	public bool isPaid(Book book)
	{
		return !isFree(book) && !book.price.StartsWith("-");
	}

	public Progress getProgress(int uid, int pidx, bool create)
	{
		string key = uid + ":" + pidx;
		Progress p;
		if (!progress.TryGetValue(key, out p) && create)
		{
			p = new Progress();
			progress[key] = p;
		}
		return p;
	}

	// 100 once a basic test was sent, else the share of the part's words already known.
	public int partRate(int uid, Part part)
	{
		Progress p = getProgress(uid, part.idx, false);
		if (p == null || part.words.Count == 0)
			return 0;
		if (p.tests > 0)
			return 100;
		return Math.Min(99, p.known.Count * 100 / part.words.Count);
	}

	public int bookRate(int uid, Book book)
	{
		if (book.parts.Count == 0)
			return 0;
		int sum = 0;
		foreach (Part part in book.parts)
			sum += partRate(uid, part);
		return sum / book.parts.Count;
	}

	public int knownWords(int uid, Book book)
	{
		int n = 0;
		foreach (Part part in book.parts)
		{
			Progress p = getProgress(uid, part.idx, false);
			if (p != null)
				n += p.tests > 0 ? part.words.Count : p.known.Count;
		}
		return n;
	}

	public int wordCount(Book book)
	{
		int n = 0;
		foreach (Part part in book.parts)
			n += part.words.Count;
		return n;
	}

	public List<Link> linksOfTeacher(int tch)
	{
		return people.links.FindAll(l => l.tch == tch);
	}

	public List<Link> linksOfLearner(int stu)
	{
		return people.links.FindAll(l => l.stu == stu);
	}
}
