/// <summary>
/// A mutable pair of a video name and its URL, with a ToString for logging.
/// </summary>
public class ResultVideo {
		
	private string name;
	private string url;
		
	public string getName() {
		return name;
	}
	public void setName(string name) {
		this.name = name;
	}

	public void setUrl(string url) {
		this.url = url;
	}

	public	string getUrl() {
		return url;
	}


	public ResultVideo (string name, string url) {
		this.name = name;
		this.url = url;
	}

	public override string ToString() {
		return "ResultVideo [name=" + name +", url=" + url  + "]";
	}
}
