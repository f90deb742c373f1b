/*
 * Builds the answer page for one word's what-am-i quiz. It holds an optional answer image, the
 * entry text, the word's pronunciations as one sound, and a next button leading to the next-page
 * placeholder.
 */
using Libs;

public class WhatamiAnswerGenerator : DataGenerator
{
    private TagWriterOptions options;
    private BasicWord word;

    public WhatamiAnswerGenerator(TagWriterOptions options, BasicWord word)
    {
        this.options = options;
        this.word = word;
    }

    public static string getPageid(BasicWord word)
    {
        return "whatami." + Conf1.entry2line(word.getEntry()) + 
            ".answer";
    }
    public override string toGenInternal()
    {
        
        TagDorlebex dorlebex = new TagDorlebex("whatami_answer");
        // A word that fails isValidWhoami produces no output.
        if (!word.isValidWhoami())
        {
            return null;
        }

        string url = word.whoami.getAnswerImage_forService();

        TagPage page = new TagPage(getPageid(word));
        page.add(new TagImage("images/learning_bg.png"));

        page.addAll(Conf1.getLogoAndBar("Whatami Answer"));

        bool hasImage = false;
        if (url != null)
        {
            page.add(new TagImage(url).addEffect(EffectType.FLOATING)
                .withPosition(new Position(500, 380, 1000, 700, false)).withBorder(30));

            hasImage = true;
        }

        // The entry moves down to y 800 under an image; otherwise it sits at the center, 500.
        page.add(new TagText(word.getEntry()).withFont(100, "#FFFF00").addEffect(EffectType.FLOATING)
            .withPosition(500, hasImage? 800 : 500));

        TagSound sound = new TagSound();
        for (int pronumber = 0; pronumber < word.getPronunciationSize(); pronumber++)
        {
            sound.addUrl(word.pronunciations[pronumber].getProUrl_forService());
        }
        // A word with no pronunciations gets no sound tag.
        if (sound.hasUrls())
        {
            page.add(sound);
        }

        // The button delay scales with the short rate: a rate of 0.5 gives 500.
        page.addAll(Conf1.getNextButton(this.options, "$PAGEID_NEXT_SYMBOL$", (int)(1000f * options.getShortRate())));
        dorlebex.add(page);
        return (new TagWriter(dorlebex)).toGen();

    }
}
