/// <summary>
/// Writes a single empty page that immediately advances to whatever page follows it.
/// </summary>
public class GuessAndCheckAheadGenerator : DataGenerator
{
	private TagWriterOptions options;

	public GuessAndCheckAheadGenerator(TagWriterOptions options)
	{
		this.options = options;
	}

	public override string toGenInternal()
	{
		TagPage nextPage = new TagPage("guess&check_ahead");
		nextPage.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$"));
		return new TagWriter(nextPage).toGen();
	}
}
