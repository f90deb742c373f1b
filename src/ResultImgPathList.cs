using System.Collections.Generic;

/// <summary>
/// 코스 또는 단어장에 대한 이미지 경로를 담고 있는 데이터입니다.
/// </summary>
public class ResultImgPathList {
	private ResultHeader header;
	private List<ImgPathItem> pathlist;

	public ResultImgPathList(ResultHeader resultHeader) : this(resultHeader, null) {}

	public ResultImgPathList(ResultHeader resultHeader, List<ImgPathItem> pathList) {
		this.header = resultHeader;
		this.pathlist = pathList;
	}

	public ResultHeader getResultHeader() {
		return header;
	}

	public List<ImgPathItem> getPathList() {
		return pathlist;
	}

	public bool isSucc() {
		return header.isSucc ();
	}

	public string getCode() {
		return header.getCode ();
	}

	public string getMessage() {
		return header.getMessage();
	}

	/// <summary>
	/// 코스명으로 코스의 이미지 경로를 반환한다.
	/// @param courseidx 코스명
	/// @return 이미지경로
	/// </summary>
	public string findPathByCourse(int courseidx) {
		// Returns the first item that matches, so duplicate course indexes resolve to the earlier
		// path.
		int index = pathlist.FindIndex(delegate(ImgPathItem item) {
			return item.getCourseidx() == courseidx;
		});
		if (index != -1) {
			return pathlist[index].getPath();
		}
		return null;
	}
	/// <summary>
	/// 단어장명으로 단어장의 이미지 경로를 반환한다.
	/// @param wordgroupidx 단어장명
	/// @return 이미지경로
	/// </summary>
	public string findPathByWordgroup(int wordgroupidx) {
		// This matches wordgroupidx against getCourseidx, so word-book lookups depend on the
		// course index stored in each item.
		int index = pathlist.FindIndex(delegate(ImgPathItem item) {
			return item.getCourseidx() == wordgroupidx;
		});
		if (index != -1) {
			return pathlist[index].getPath();
		}
		return null;
	}

	public string toString() {
		return (header != null ? "result=" + header.toString () : "") +
			(pathlist != null ? "pathList=" + pathlist.ToString () : "");
	}
}
