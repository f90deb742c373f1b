/*
 * Builds a single page with id "error" showing a title and the subtitle split by
 * StringCutter.cutInHalfIfLong at 45 chars, each part placed 100 units below the one before. An OK
 * button at the bottom has the click page "$back". The one-argument constructor uses the title
 * "SYSTEM ERROR" and null options.
 */
using System.Collections.Generic;
using Libs;
public class ErrorGenerator : DataGenerator {
  public ErrorGenerator(string error) : this(null, "SYSTEM ERROR", error) {}

  private TagWriterOptions options;
  private string title;  
  private string subtitle;

  public ErrorGenerator(TagWriterOptions options, string title, string subtitle) { 
    this.options = options;
    this.title = title;
    this.subtitle = subtitle;
  }

  public override string toGenInternal() {
    TagPage page = new TagPage("error");
    page.add(new TagImage(new string[]{"sys_images/noimage.png"}).withAlign(Halign.RIGHT, Valign.MIDDLE).withPosition(280, 300));
    page.add(new TagText(title).withAlign(Halign.LEFT).withPosition(300, 300).withFont(110, "sliver"));
    List<string> subs = StringCutter.cutInHalfIfLong(subtitle, 45);
    for (int i = 0; i < subs.Count; i++) {
      string subtit = subs[i];
      page.add(new TagText(subtit).withPosition(500, 500 + 100*i).withFont(60, "gray"));
    }
    page.add(new TagImage(new string[]{"sys_images/okbutton.png"}).withClickPage("$back").withPosition(500, 800));
    return new TagWriter(page).toGen();
  }
}
