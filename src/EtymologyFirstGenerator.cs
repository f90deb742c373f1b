/*
 * Renders the first etymology page: the entry at the top and the entry parts along a row at x 350
 * plus 300 per part, so two parts sit at 350 and 650. If the entry test is already passed, the
 * page moves to the next section at once. Otherwise it moves on by itself after 2001, with the
 * first pronunciation set to stop at the next page.
 */
using System.Collections.Generic;
using Libs;

public class EtymologyFirstGenerator : DataGenerator {
  private TagWriterOptions options;
  private BasicWord word;
  private List<string> entry_parts;

  public EtymologyFirstGenerator(TagWriterOptions options, BasicWord word, List<string> entry_parts) {
    this.options = options;
    this.word = word;
    this.entry_parts = entry_parts;
  }

  private string getPageid(string name) {
    return "etymology." + Conf1.entry2line(word.getEntry()) + "." + name;
  }

  public override string toGenInternal() {
    TagPage page = new TagPage(getPageid("first"));
    page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(this.word.getEntry(), (int)word.getEntryidx()), ConditionSign.EQUALS, Conf1.VALUE_PASS));
    page.add(new TagImage(new string[]{"images/learning_bg.png"}));
    page.add(new TagImage(new string[]{"sys_images/ety_first.png"}));
    page.add(new TagText(word.getEntry()).withPosition(500, 350).withFont(100, Conf1.COLOR_ENTRY));
    for(int i = 0; i < entry_parts.Count; i++) {
      page.add(new TagText(entry_parts[i]).withPosition(350 + i * 300, 620));
    }

    // 발음
    if(word.getPronunciationSize() > 0) {
      page.add(new TagSound(new string[]{word.pronunciations[0].getProUrl_forService()}).withStopNextPage("$PAGEID_NEXT_SYMBOL$"));
    }

    page.add(new TagAutoNextPage("$PAGEID_NEXT_SYMBOL$", 2001));

    return new TagWriter(page).toGen();
  }
}
