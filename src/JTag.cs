/// <summary>
/// Name of an XML tag that TagUtils looks for; ToString gives the bare name, so "&lt;" + tag + "&gt;"
/// builds the opening tag.
/// </summary>
public class JTag {
	private string tagName;

	public JTag(string tagName) {
		this.tagName = tagName;
	}

	public string getTagName() {
		return tagName;
	}

	public override string ToString() {
		return tagName;
	}
}
