/*
 * Carries a result header with an optional summary, word list and video list. Which optional
 * fields get filled depends on the constructor used. Success, code and message come from the
 * header.
 */
using System.Collections.Generic;

public class ResultWordList {

	private ResultHeader header;
	private string summary;
	private List<string> wordList;
	private List<string> videoList;

    /// <summary>
    /// The cast to List&lt;string&gt; selects the word/video overload. Without it, passing null
    /// would match both three-argument constructors.
    /// </summary>
    public ResultWordList(ResultHeader resultHeader) : this(resultHeader, (List<string>)null, null) {
	}

	/// <summary>
	/// This form leaves summary null, and either list may be null.
	/// </summary>
	public ResultWordList(ResultHeader resultHeader, List<string> wordList, List<string> videoList) {
		this.header = resultHeader;
		this.summary = null;
		this.wordList = wordList;
		this.videoList = videoList;
	}

	public ResultWordList(ResultHeader resultHeader, string summary, List<string> wordList) {
		this.header = resultHeader;
		this.summary = summary;
		this.wordList = wordList;
		// The summary form always sets an empty video list, so getVideoList is non-null while
		// hasVideos is false.
		this.videoList = new List<string> ();
	}

	public bool hasWords() {
		return wordList != null && wordList.Count > 0;
	}

	public bool hasVideos() {
		return videoList != null && videoList.Count > 0;
	}

	public ResultHeader getResultHeader () {
		return header;
	}

	public string getSummary() {
		return summary;
	}

	public List<string> getWordList() {
		return wordList;
	}

	public List<string> getVideoList () {
		return videoList;
	}

	public bool isSucc () {
		return header.isSucc ();
	}

	public string getCode () {
		return header.getCode ()	;		
	}

	public string getMessage() {
		return header.getMessage ();
	}

	/// <summary>
	/// This is a lowercase method, not a ToString override. It prints the word list through
	/// List.ToString and leaves out the summary and videos.
	/// </summary>
	public string toString() {
		return (header != null ? "result=" + header.toString ()	 : "")
			+ (wordList != null ? ", wordList=" + wordList.ToString () : "");
	}

}
