/// <summary>
/// A page change for TagPlayer: the NextPage to go to, the direction (forward pages enter from the
/// right) and whether the old page fades while it slides out.
/// </summary>
public class NextPageInfo {
	private NextPage nextPage;
	private bool isNext;
	private bool isClear;

	public NextPageInfo(string pageId, bool isNext) : this(new NextPage(pageId), isNext, false) {
	}

	public NextPageInfo(string pageId, bool isNext, bool isClear) : this(new NextPage(pageId), isNext, isClear) {
	}

	public NextPageInfo(NextPage nextPage, bool isNext) : this(nextPage, isNext, false) {
	}

	private NextPageInfo(NextPage nextPage, bool isNext, bool isClear) {
		this.nextPage = nextPage;
		this.isNext = isNext;
		this.isClear = isClear;
	}

	public string getPageID() {
		return nextPage.getPageid();
	}

	public bool IsNext() {
		return isNext;
	}

	public bool IsClear() {
		return isClear;
	}

	/// <summary>
	/// Valid when a page id is set.
	/// </summary>
	public bool isValid() {
		return nextPage.isValid();
	}

	public override string ToString() {
		return "NextPageInfo [" + nextPage + ", isNext=" + isNext + ", isClear=" + isClear + "]";
	}
}
