/*
 * Renders the opening page for a word: the entry in large type, its pronunciations and a next
 * button. The page id ends with "*", which findFirstSkiptoPageid looks for, so the linker makes
 * this page the skip-to target of earlier sections. Once the entry test is passed, this page
 * passes on to its own skip-to placeholder.
 */
using Libs;
public class EntryFirstGenerator : DataGenerator {
  private TagWriterOptions options;
  private BasicWord word;

  public EntryFirstGenerator(TagWriterOptions options, BasicWord word){ 
    this.options = options;
    this.word = word;
  }

  public static string getPageid(string entry) {
    return "entry.first." + Conf1.entry2line(entry)+"*";
  }


  public override string toGenInternal() {
    TagPage page = new TagPage(getPageid(word.getEntry()));
    page.setAutoPassPage("$PAGEID_SKIPTO_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(word.getEntry(), (int)word.getEntryidx()), ConditionSign.EQUALS, Conf1.VALUE_PASS));
    page.add(new TagImage(new string[]{"images/learning_bg.png"}));
    page.addAll(Conf1.getLogoAndBar("Entry \"" + word.getEntry() + "\""));
    page.add(new TagText(word.getEntry()).withFont(100, Conf1.COLOR_ENTRY).withPosition(500, 500));
    TagSound sound =  new TagSound();
    // Every pronunciation url is queued, and the stop-next-page setting is applied once per url
    // with the same values.
    for(int i=0;i<    word.getPronunciationSize(); i++)
    {
        sound.addUrl(word.pronunciations[i].getProUrl_forService());
        sound.setStopNextPage("$PAGEID_NEXT_SYMBOL$",(int)(1000*options.getShortRate()));
    }
    if(sound.hasUrls()){
        page.add(sound);
    }
    // Basic-situation words show the next button after 2 scaled seconds; all other words after 4.
    if(word.isBasicSituation())
        page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate())));
    else
        page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(4000 * options.getShortRate())));

    return new TagWriter(page).toGen();
  }
}
