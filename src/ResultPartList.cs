/*
 * Wraps a result header together with optional part, video and con lists. The indexed getters
 * return null instead of throwing when a list is null or empty or the index is out of range.
 * isSucc, getCode and getMessage delegate to the header, so they need a non-null header.
 */
using System.Collections.Generic;

public class ResultPartList {
		
	private ResultHeader header;
	private List<ResultPart> partList;
	private List<ResultVideo> videoList;
	private List<ResultCon>   conList;

    /// <summary>
    /// The header-only constructor leaves all three lists null, so every has* check returns false.
    /// </summary>
    public ResultPartList(ResultHeader resultHeader) : this(resultHeader, null, null, null) {
    }

	public ResultPartList(ResultHeader resultHeader, List<ResultPart> partList, List<ResultVideo> videoList, List<ResultCon> conList) {
		this.header    = resultHeader;
		this.partList  = partList;
		this.videoList = videoList;
		this.conList   = conList;
	}

	public ResultHeader getResultHeader() {
		return header;
	}

	public List<ResultPart> getPartList() {
		return partList;
	}

	public List<ResultVideo> getVideoList() {
		return videoList;
	}

	public List<ResultCon> getConList() {
		return conList;
	}

	public bool hasParts() {
		return partList != null && partList.Count > 0;
	}

	public bool hasVideos() {
		return videoList != null && videoList.Count > 0;
	}

	public bool hasCons() {
		return conList != null && conList.Count > 0;
	}

	/// <summary>
	/// With 3 parts, indices 0 to 2 return entries, while 3 or -1 return null.
	/// </summary>
	public ResultPart getPart(int idx) {
		if (!hasParts() || idx < 0 || idx >= partList.Count) {
			return null;
		}

		return partList [idx];
	}

	public ResultVideo getVideo(int idx) {
		if (!hasVideos() || idx < 0 || idx >= videoList.Count) {
			return null;
		}
			
		return videoList [idx];
	}

	public ResultCon getCon(int idx) {
		if (!hasCons() || idx < 0 || idx >= conList.Count) {
			return null;
		}

		return conList [idx];
	}

	/// <summary>
	/// Delegates directly, so a null header throws here.
	/// </summary>
	public bool isSucc() {
		return header.isSucc();
	}
		
	public string getCode() {
		return header.getCode();
	}

	public string getMessage() {
		return header.getMessage();
	}

	/// <summary>
	/// This is a lowercase method, not an override of ToString, so ordinary string conversion does
	/// not use it. The lists are printed through List.ToString.
	/// </summary>
	public string toString() {
		return (header != null ? "result=" + header.toString() : "")
			+ (partList != null ? ", partList=" + partList.ToString() : "")
			+ (videoList != null ? ", videoList=" + videoList.ToString() : "")
			+ (conList != null ? ", conList=" + conList.ToString() : "");
	}



}
