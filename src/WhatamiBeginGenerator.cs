/*
 * Builds a single intro page with the title image and a voice clip whose stop link goes to the
 * next-page placeholder with 500. It also adds an auto advance to the same placeholder after 5000.
 */
using Libs;

public class WhatamiBeginGenerator : DataGenerator
{
    private TagWriterOptions options;

    public WhatamiBeginGenerator(TagWriterOptions options)
    {
        this.options = options;
    }

    public override string toGenInternal()
    {

        TagPage page = new TagPage("whatami_begin");
        page.addAll(Conf1.getLogoAndBar("whatami Begin"));
        page.add(new TagSound("sys_audios/voice_whatami_f.mp3").withStopNextPage("$PAGEID_NEXT_SYMBOL$", 500));
        page.add(new TagImage("sys_images/what_am_i_title.png"));
        page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", 5000));
        return (new TagWriter(page)).toGen();
    }
}
