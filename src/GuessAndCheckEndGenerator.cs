/// <summary>
/// Writes a closing page that sends the GCn command, unless the options are the study-check
/// instance or without-stop, and then advances after 50 ms.
/// </summary>
public class GuessAndCheckEndGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	public GuessAndCheckEndGenerator(TagWriterOptions options)
	{
		this.options = options;
	}
	
	public override string toGenInternal()
	{
		TagPage page = new TagPage("guess&check_end");

		if (options != TagWriterOptions.FROM_STUDYCHECK && !options.isWithoutStop())
		{
			page.add(new TagCommand("GCn"));
		}

		page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", 50));
		return new TagWriter(page).toGen();
	}
}
