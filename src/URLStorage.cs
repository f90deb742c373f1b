/// <summary>
/// Holds one URL and one YouTube video ID in static fields shared process-wide; each setter
/// overwrites the previous value.
/// </summary>
public class URLStorage
{

	protected static string url;
	protected static string youtubeVideoID;

	public static string getURL()
	{
		return URLStorage.url;
	}

	public static void setURL(string url1)
	{
		URLStorage.url = url1;
	}

	public static string getYoutubeVideoID()
	{
		return youtubeVideoID;
	}

	public static void setYoutubeVideoID(string youtubeVideoID)
	{
		URLStorage.youtubeVideoID = youtubeVideoID;
	}
}
