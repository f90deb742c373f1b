/// <summary>
/// Writes the Guess and Check intro page inside a "gnc" group. The page plays the intro voice, or a
/// tick in short mode, until the next page comes. It shows the background and logo bar, then the
/// title image after 300 ms scaled by the short rate.
/// </summary>
public class GuessAndCheckBeginGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	public GuessAndCheckBeginGenerator(TagWriterOptions options)
	{
		this.options = options;
	}

	private string getPageName()
	{
		return "guess&check_begin";
	}

	public override string toGenInternal()
	{
		TagDorlebex dorlebex = new TagDorlebex("gnc");

		TagPage page = new TagPage(getPageName());
		TagSound sound1Tag = new TagSound(options.isShort() ? "sys_audios/effect_tick2.mp3" : "sys_audios/voice_guess_and_check.mp3").withStopNextPage("$PAGEID_NEXT_SYMBOL$");
		page.add(sound1Tag);


		TagImage imageTag = new TagImage("images/learning_bg.png");
		page.add(imageTag);
		page.addAll(Conf1.getLogoAndBar("Guess&Check Intro"));

		TagImage titleTag = new TagImage("sys_images/guess_and_check_title.png").withDelay((int)(300 * options.getShortRate()));
		page.add(titleTag);

		dorlebex.add(page);

		return new TagWriter(dorlebex).toGen();
	}
}
