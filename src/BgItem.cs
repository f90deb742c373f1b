/// <summary>
/// Background image entry of a menu. The ...ForXml getters turn null into an empty string so
/// export never writes "null".
/// </summary>
public class BgItem {
	private string name;
	private int? ver;
	private string image;

	public BgItem(string name, int? ver, string image) {
		this.name = name;
		this.ver = ver;
		this.image = image;
	}

	public string getImage() {
		return image;
	}

	public int? getVer() {
		return ver;
	}

	public string getNameForXml() {
		return name == null ? "" : name;
	}

	public string getVerForXml() {
		return ver == null ? "" : "" + ver;
	}

	public string getImageForXml() {
		return image == null ? "" : image;
	}

	public override string ToString() {
		return "name=" + name + ", ver=" + ver + ", image=" + image;
	}
}
