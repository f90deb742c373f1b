/// <summary>
/// Type values for TagObject.setType when objects join a page that already shows. Both kinds are
/// added objects, so they slide out with the page like its own objects (TagObject.isValidType).
/// </summary>
public class TagType {
	/// <summary>
	/// An object added to a shown page.
	/// </summary>
	public const int ADD = TagObject.TYPE_ADDED;
	/// <summary>
	/// An object of an auto-pile page merged into the page before it.
	/// </summary>
	public const int AUTO_PILE = TagObject.TYPE_ADDED;
}
