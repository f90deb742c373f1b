/// <summary>
/// Animation entry of a menu: an image with the effect that plays on it and the effect's
/// parameters.
/// </summary>
public class AniItem {
	private string name;
	private int? ver;
	private string image;
	private string effect;
	private string eparams;

	public AniItem(string name, int? ver, string image, string effect, string eparams) {
		this.name = name;
		this.ver = ver;
		this.image = image;
		this.effect = effect;
		this.eparams = eparams;
	}

	public override string ToString() {
		return "name=" + name + ", ver=" + ver + ", image=" + image + ", effect=" + effect + ", eparams=" + eparams;
	}
}
