using System;

/// <summary>
/// Paths of the content server. Media live under GenConfig.CONTENTS_DIR ("/CONTENTS"); a relative
/// path is made full with the content server's address.
/// </summary>
public class FnCmsCommon {
	private const string CMS_URL = "https://www.wordstudy.example";

	public static bool isCONTENTS(string path) {
		return path != null && path.StartsWith(GenConfig.CONTENTS_DIR);
	}

	/// <summary>
	/// "/CONTENTS/a.jpg" becomes "https://www.wordstudy.example/CONTENTS/a.jpg"; a full http(s)
	/// address and null stay as they are.
	/// </summary>
	public static string getFullURL(string path) {
		if (path == null || path.StartsWith("http://") || path.StartsWith("https://")) {
			return path;
		}
		return CMS_URL + path;
	}

	/// <summary>
	/// The content path of an address, e.g. "/CONTENTS/a.jpg"; null for a null address or one
	/// outside the contents.
	/// </summary>
	public static string url2path(Uri url) {
		if (url == null || !isCONTENTS(url.LocalPath)) {
			return null;
		}
		return url.LocalPath;
	}

	/// <summary>
	/// The video id of a YouTube address ("watch?v=ID", "youtu.be/ID", "embed/ID"); any other key
	/// is taken as the id itself.
	/// </summary>
	public static string parseYoutubeID(string key) {
		if (key == null) {
			return null;
		}
		string id = key.Trim();
		int pos = id.IndexOf("v=");
		if (pos >= 0) {
			id = id.Substring(pos + 2);
		} else if ((pos = id.IndexOf("youtu.be/")) >= 0) {
			id = id.Substring(pos + 9);
		} else if ((pos = id.IndexOf("/embed/")) >= 0) {
			id = id.Substring(pos + 7);
		} else {
			return id;
		}
		int end = id.IndexOfAny(new char[] { '&', '?', '#', '/' });
		return end < 0 ? id : id.Substring(0, end);
	}
}
