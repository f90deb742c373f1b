// Stand-in for the app's content server. It answers what the app sends, with each answer computed
// from the request and the data in data/ (books, parts and words, contents, users, products), and
// keeps what the requests change (goals, names and icons, links between learners and educators,
// alarms, logins, lesson progress, my-voca lists) in memory for the run.
//
// Start:  mono Server.exe PORT      (listens on http://127.0.0.1:PORT/, prints "SERVER READY PORT",
//                                    runs until it is killed)
// The app reaches it through the engine's UNITY_HTTP_BASE=http://127.0.0.1:PORT, which keeps the
// path and query of the app's fixed addresses, so requests are routed by path:
//   .../packet2_mc.jsp        packet2 XML, dispatched by the packet id in its head (Packets.cs)
//   .../p01.jsp .. p04.jsp, p08.jsp   lesson packets (Lessons.cs)
//   .../testing/IDX.dat       the script of a test-course part (Lessons.cs)
//   .../NAME.ini              an INI lesson script from data/scripts (Lessons.cs)
//   .../recommend_list.php, part_list4.jsp, course_remove.jsp, login.dorlebex, mlogin, login1.xml
//                             form posts (Forms.cs)
//   /CONTENTS/...             blank PNG, MP3 or MP4 content by the file's extension (Media.cs)
// A packet comes as the raw XML body, or as a form field holding the XML.
//
// Settings (environment variables; without them M01 answers neither):
//   SERVER_MIN_APPVER=N          M01 answers the forced-upgrade notice when the app's <appver> is
//                                below N (e.g. 99999 forces it).
//   SERVER_DEVICE_LOGIN=USERID   M01 answers the device auto-login as the data user with that id.
//   SERVER_NO_PRODUCTS=1         C00 lists no products (nothing is on sale).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

public static class Server
{
	public static Store store;
	private static readonly Encoding utf8 = new UTF8Encoding(false);

	public static void Main(string[] args)
	{
		int port = int.Parse(args[0]);
		store = new Store(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"));

		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Console.WriteLine("SERVER READY " + port);
		Console.Out.Flush();

		while (true)
		{
			HttpListenerContext ctx = listener.GetContext();
			try
			{
				handle(ctx);
			}
			catch (Exception e)
			{
				// A reply that failed half way, or that the listener already gave, is dropped.
				Console.Error.WriteLine("ERROR " + ctx.Request.Url.AbsolutePath + ": " + e);
				try
				{
					reply(ctx, 500, "text/plain", utf8.GetBytes(e.Message));
				}
				catch (Exception)
				{
				}
			}
		}
	}

	private static void handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		string body;
		using (StreamReader reader = new StreamReader(ctx.Request.InputStream, utf8))
			body = reader.ReadToEnd();
		Console.Error.WriteLine(ctx.Request.HttpMethod + " " + path);

		if (path.StartsWith("/CONTENTS/"))
		{
			byte[] media = Media.blank(name);
			if (media == null)
				reply(ctx, 404, "text/plain", utf8.GetBytes("Not found"));
			else
				reply(ctx, 200, Media.contentType(name), media);
			return;
		}
		if (name.EndsWith(".dat") || name.EndsWith(".ini"))
		{
			string script = name.EndsWith(".ini") ? Lessons.ini(name) : Lessons.script(name.Substring(0, name.Length - ".dat".Length));
			if (script == null)
				reply(ctx, 404, "text/plain", utf8.GetBytes("Not found"));
			else
				reply(ctx, 200, "text/plain; charset=utf-8", utf8.GetBytes(script));
			return;
		}

		string xml = body.TrimStart().StartsWith("<") ? body : null;
		Dictionary<string, string> form = xml == null ? parseForm(body) : new Dictionary<string, string>();
		if (xml == null)
		{
			foreach (string value in form.Values)
				if (value.TrimStart().StartsWith("<"))
					xml = value;
		}

		string answer = null;
		switch (name)
		{
			case "packet2_mc.jsp":
				answer = xml == null ? null : Packets.answer(xml);
				break;
			case "p01.jsp":
				answer = xml == null ? null : Lessons.p01(xml);
				break;
			case "p02.jsp":
			case "p03.jsp":
			case "p04.jsp":
			case "p08.jsp":
				answer = xml == null ? null : Lessons.result(name.Substring(0, 3), xml);
				break;
			case "recommend_list.php":
				answer = Forms.recommendList(form);
				break;
			case "part_list4.jsp":
				answer = Forms.partList(form);
				break;
			case "course_remove.jsp":
				answer = Forms.courseRemove(form);
				break;
			case "login.dorlebex":
			case "login1.xml":
			case "mlogin":
				answer = Forms.login(form);
				break;
		}
		if (answer == null)
			reply(ctx, 404, "text/plain", utf8.GetBytes("Not found"));
		else
			reply(ctx, 200, "text/xml; charset=utf-8", utf8.GetBytes(answer));
	}

	private static void reply(HttpListenerContext ctx, int status, string type, byte[] bytes)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = type;
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.OutputStream.Close();
	}

	private static Dictionary<string, string> parseForm(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			int eq = pair.IndexOf('=');
			if (eq > 0)
				form[WebUtility.UrlDecode(pair.Substring(0, eq))] = WebUtility.UrlDecode(pair.Substring(eq + 1));
		}
		return form;
	}

	// Text of the first <name> element in xml (CDATA unwrapped, entities decoded), "" for <name/>,
	// null when there is none. The app writes its packets without escaping, so they are read by
	// pattern rather than by an XML parser.
	public static string tag(string xml, string name, bool raw = false)
	{
		List<string> all = tags(xml, name, raw);
		return all.Count == 0 ? null : all[0];
	}

	// raw keeps the inner text as it is, for elements that hold other elements.
	public static List<string> tags(string xml, string name, bool raw = false)
	{
		List<string> list = new List<string>();
		string n = Regex.Escape(name);
		foreach (Match m in Regex.Matches(xml, "<" + n + "(?:\\s[^>]*?)?(?:/>|>(.*?)</" + n + ">)", RegexOptions.Singleline))
		{
			string value = m.Groups[1].Value.Trim();
			if (raw)
				list.Add(value);
			else if (value.StartsWith("<![CDATA[") && value.EndsWith("]]>"))
				list.Add(value.Substring(9, value.Length - 12));
			else
				list.Add(WebUtility.HtmlDecode(value));
		}
		return list;
	}

	// Attribute values of every <name .../> element in xml.
	public static List<Dictionary<string, string>> elements(string xml, string name)
	{
		List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();
		foreach (Match m in Regex.Matches(xml, "<" + Regex.Escape(name) + "\\s([^>]*?)/?>"))
		{
			Dictionary<string, string> attrs = new Dictionary<string, string>();
			foreach (Match a in Regex.Matches(m.Groups[1].Value, "(\\w+)=\"([^\"]*)\""))
				attrs[a.Groups[1].Value] = WebUtility.HtmlDecode(a.Groups[2].Value);
			list.Add(attrs);
		}
		return list;
	}

	public static int? toInt(string s)
	{
		int i;
		return s != null && int.TryParse(s.Trim(), out i) ? i : (int?)null;
	}

	// <name>value</name> with the value escaped.
	public static string el(string name, object value)
	{
		return "<" + name + ">" + esc(Convert.ToString(value, CultureInfo.InvariantCulture) ?? "") + "</" + name + ">";
	}

	// <name>value</name> for bodies read by substring search (M02, form posts): text that needs
	// escaping goes in CDATA, since those readers do not decode entities.
	public static string cd(string name, object value)
	{
		string s = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
		if (s.IndexOfAny(new char[] { '<', '>', '&' }) >= 0)
			s = "<![CDATA[" + s + "]]>";
		return "<" + name + ">" + s + "</" + name + ">";
	}

	public static string esc(string s)
	{
		return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
	}

	public static string today()
	{
		return DateTime.Today.ToString("yyyy-MM-dd");
	}
}
