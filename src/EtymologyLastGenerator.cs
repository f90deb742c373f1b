/*
 * Renders the closing etymology page. It shows the first two entry parts with their meanings in
 * tabs placed by EtymologyPartGenerator. When the word has pronunciations, it adds a column of
 * arrows and boxes running from the etymology summary meaning down to the entry and its meaning,
 * revealed in scaled delay steps. A next button always follows. entry_parts must hold at least two
 * items.
 */
using System.Collections.Generic;
using Libs;
public class EtymologyLastGenerator : DataGenerator {
  private TagWriterOptions options;
  private BasicWord word;
  private List<string> entry_parts;

  public EtymologyLastGenerator(TagWriterOptions options, BasicWord word, List<string> entry_parts) {
    this.options = options;
    this.word = word;
    this.entry_parts = entry_parts;
  }

  private string getPageid(string name) {
    return "etymology." + Conf1.entry2line(word.getEntry()) + "." + name;
  }

  public override string toGenInternal() {
    TagPage page = new TagPage(getPageid("etymology last"));
    page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(word.getEntry(), (int)word.getEntryidx()), ConditionSign.EQUALS, Conf1.VALUE_PASS));
    page.add(new TagImage(new string[]{"images/learning_bg.png"}));
    page.add(new TagImage(new string[]{"sys_images/ety_top.png"}).withPosition(new Position(500,150)));



    // Exactly parts 0 and 1 are read, each paired with getEtyMorMeaning for the same index.
    for(int i = 0; i <= 1; i ++) {
      page.add(new TagText(entry_parts[i]).withPosition(EtymologyPartGenerator.getTabTitlex(i), EtymologyPartGenerator.getTabTitley()).withFont(80, "white", "#FFFF00"));
      page.add(new TagText(word.getEtyMorMeaning(i)).withPosition(EtymologyPartGenerator.getTabTitlex(i), EtymologyPartGenerator.getTabSubTitley()).withAlign(Halign.CENTER).withFont(50, "white", "#FFFF00"));
    }

    // With short rate 1, the first arrow and the summary appear at 1500, the entry box at 3000 and
    // the next button at 4000.
    int delay1 = (int)(1500*options.getShortRate());
    int delay2 = (int)(3000*options.getShortRate());
    int delay3 = (int)(4000*options.getShortRate());
    if(word.getPronunciationSize() > 0) {
      page.add(new TagSound(new string[]{word.pronunciations[0].getProUrl_forService()}));

      // x is used as a y coordinate here: the column runs at 350, 490, 630 and 770 in steps of
      // space_y.
      int x = 350;
      int space_y = 140;
      page.add(new TagImage(new string[]{"sys_images/ety_arrow.png"}).withPosition(new Position(500,x)).withDelay(delay1));

      // The summary box is drawn only when the etymology, its summary and the summary meaning all
      // exist. The arrows and the entry box are drawn either way.
      if (word.etymology != null && word.etymology.ety_summary != null && word.etymology.ety_summary.ETY_summary_meaning != null){
          page.add(new TagImage(new string[]{"sys_images/ety_box.png"}).withLabel(word.etymology.ety_summary.ETY_summary_meaning).withPosition(new Position(500,x+1*space_y)).withDelay(delay1).withFont(60, "white", "#FFFF00"));
      }

        page.add(new TagImage(new string[]{"sys_images/ety_arrow.png"}).withPosition(new Position(500,x+2*space_y)).withDelay(delay2));
      page.add(new TagImage(new string[]{"sys_images/ety_box.png"}).withLabel("^" + word.getEntry() + "^ : "+ word.getMeaning()).withPosition(new Position(500,x+3*space_y)).withDelay(delay2).withFont(80, "white", "#FFFF00"));

      page.add( new TagImage(new string[]{"sys_images/ety_box.png"}).withPosition(new Position(500,x+3*space_y)).withDelay(delay2));
      page.add( new TagText("^" + word.getEntry() + "^ : "+ word.getMeaning()).withPosition(new Position(500,x+3*space_y)).withDelay(delay2).withFont(80, "white", "#FFFF00"));

    }

    page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", delay3));

    return new TagWriter(page).toGen();
  }
}
