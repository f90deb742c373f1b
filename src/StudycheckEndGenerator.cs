/*
 * Builds one 'studycheck_check' page. It configures the study-check page to be auto-passed when
 * the selection counter equals 0, then advances to the next-page placeholder after 50.
 */
using Libs;
public class StudycheckEndGenerator : DataGenerator
{
    private TagWriterOptions options;

    public StudycheckEndGenerator(TagWriterOptions options)
    {
        this.options = options;
    }
    public override string toGenInternal()
    {
        TagDorlebex dorlebex = new TagDorlebex("studycheck_end");

        TagPage page = new TagPage("studycheck_check");

        page.add(new TagConfig().withAutoPassPage(Conf1.getStudycheckPageName(), new Condition(Conf1.getStudycheckCntVar(), ConditionSign.EQUALS, "0")));
        page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", 50));

        dorlebex.add(page);
        return (new TagWriter(dorlebex)).toGen();
    }

    private string getStudycheckEndPageName()
    {
        return "studycheck_end";
    }
}
