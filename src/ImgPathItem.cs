/// <summary>
/// Image path of one course or word book, as listed by the image path list.
/// </summary>
public class ImgPathItem {
	private int courseidx;
	private int wordgroupidx;
	private string path;

	public ImgPathItem(int courseidx, int wordgroupidx, string path) {
		this.courseidx = courseidx;
		this.wordgroupidx = wordgroupidx;
		this.path = path;
	}

	public int getCourseidx() {
		return courseidx;
	}

	public string getPath() {
		return path;
	}
}
