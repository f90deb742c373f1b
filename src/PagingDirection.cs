/// <summary>
/// Way a page group slides in TagPageObject.pagingTo: RIGHT moves the content left by one screen
/// width, UP moves it up by one screen height.
/// </summary>
public enum PagingDirection {
	LEFT,
	RIGHT,
	UP,
	DOWN
}
