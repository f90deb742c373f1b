/*
 * Renders a word's English-to-English section as two pages. The first is a definition page with an
 * optional image, the entry, synonyms, wrapped definition lines and sounds. The second is a
 * sentence page showing an example sentence with its caret-marked words highlighted, plus its
 * translation and sound. The first page links to the second by page id, and the second ends with
 * the next placeholder for the linker to fill. Returns null when the word has no eng2eng data,
 * which the linker's add rejects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Libs;
public class Eng2engContentsGenerator : DataGenerator {
  private TagWriterOptions options;
  private BasicWord word;

  public Eng2engContentsGenerator(TagWriterOptions options, BasicWord word){ 
    this.options = options;
    this.word = word;
  }

  /// <summary>
  /// Entry "ice cream" gives "eng2eng.(ice_cream).definition" for seq 0 and
  /// "eng2eng.(ice_cream).sentence" for any other value.
  /// </summary>
  private string getPageid(int seq) {
    return "eng2eng." + Conf1.entry2line(word.getEntry()) + (seq == 0 ? ".definition" : ".sentence");
  }

  private string getPageidNext(int seq) {
    if(seq==0) {	// first
      return getPageid(1);
    }
    return "$PAGEID_NEXT_SYMBOL$";	// last
  }

  public override string toGenInternal() {
    if(word.eng2eng == null) return null;

    TagDorlebex dorlebex = new TagDorlebex("eng2eng");
    TagPage page = new TagPage(getPageid(0));
    // Once the entry test variable for this entry and index equals pass, the page passes straight
    // to the next section.
    page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(word.getEntry(), (int)word.getEntryidx()), ConditionSign.EQUALS, Conf1.VALUE_PASS));
    page.add(new TagImage(new string[]{"images/learning_bg.png"}));
    if(word.eng2eng.image != null) {
      TagImage image = new TagImage(new string[]{word.eng2eng.image.getImgUrl_forService()}).addEffect(EffectType.FLOATING).withPosition(new Position(500, 500, 727, 903, true));
      page.add(image);
    }
    List<TortevioFont> defi_contents = new List<TortevioFont>();
    if(word.eng2eng.definition != null) {
       TortevioString bstr = new TortevioString(50,"white","#FFFF00");
       bstr.setLineWidth(1000);
       defi_contents =  bstr.setString(word.eng2eng.definition);
    }

    // Synonyms are shown only when present and not identical to the entry text.
    bool has_synoyms = word.eng2eng.synonyms != null && (word.eng2eng.synonyms.CompareTo(word.getEntry()) != 0);

    // The backdrop height is 70 per row: 3 rows for the entry, or 3.5 with a synonym line, plus
    // one row per definition line. With no synonym and 2 lines this gives 350.
    int deco_height = Mathf.RoundToInt(70 * ((has_synoyms ? 3.5f : 3f) + defi_contents.Count));
    page.add(new TagImage(new string[]{"sys_images/bg_black_50.png"}).withPosition(new Position(500, 500, 1000, deco_height, true)));

    // The entry line sits 56 below the backdrop top. With height 350 that is 500 - 175 + 56 = 381,
    // and a synonym goes 84 lower, at 465.
    int temp_y = 500 - Mathf.RoundToInt(deco_height * 0.5f) + Mathf.RoundToInt(56f);
    page.add(new TagText(word.getEntry()).withFont(80,"#FFFF00").addEffect(EffectType.FLOATING).withPosition(97,temp_y).withAlign(Libs.Halign.LEFT));

    if (has_synoyms) {
        TagText synonym_text = new TagText( word.eng2eng.synonyms).addEffect(EffectType.FLOATING).withPosition(128, Mathf.RoundToInt(temp_y + 84)).withAlign(Halign.LEFT).withFont(50, "#e5a001","00ffff");
        page.add(synonym_text);
    }

    if(defi_contents.Count > 0) {
        // Definition lines are bottom-aligned inside the backdrop in steps of 70. With height 350
        // and 2 lines, the first y is 500 + round(175 - 161.7) = 513 and the next is 583.
        temp_y = 500 + Mathf.RoundToInt(deco_height * 0.5f - (defi_contents.Count + 0.31f) * 70);
        for(int idx = 0; idx < defi_contents.Count; idx ++) {
            TortevioFont bf = defi_contents[idx];
            TagText defi_text = new TagText(bf.getStringTrim()).addEffect(EffectType.FLOATING).withPosition(128,temp_y + idx * 70).withAlign(Libs.Halign.LEFT).withFont(50,  ColorUtility.ToHtmlStringRGB(bf.getJColor()));
            page.add(defi_text);
        }

    }

    // 발음
    if(word.getPronunciationSize() > 0) {
      TagSound sound = new TagSound();
      // Only the last listed pronunciation is played.
      int idx = Math.Max(0, word.getPronunciationSize() - 1);
      sound.addUrl(word.pronunciations[idx].getProUrl_forService());
      
      page.add(sound);
    }

    if(word.eng2eng.hasSounds()) {
      TagSound sounds = new TagSound();
      for(int sndidx = 0; sndidx < word.eng2eng.sounds.Count; sndidx ++) {
        sounds.addUrl(word.eng2eng.getSound_forService(sndidx)).withDelay(2000);
      }
      page.add(sounds);
    }

    // The next button targets the sentence page of this same word.
    page.addAll(Conf1.getNextButton(options, getPageid(1), (int)(3000 * options.getShortRate())));
    dorlebex.add(page);

    TagPage page2 = new TagPage(getPageid(1));
    page2.add(new TagImage(new string[]{"images/learning_bg.png"}));
    page2.addAll(Conf1.getLogoAndBar("English 2 English.."));

    if(word.eng2eng.sentence != null && word.eng2eng.sentence.hasImage()) {
      TagImage sentenceImage = new TagImage(new string[]{word.eng2eng.sentence.getFirstImageUrl_forService()}).addEffect(EffectType.FLOATING).withPosition(new Position(500, 411, 586, 694));
      page2.add(sentenceImage);
    }

    if(word.eng2eng.sentence != null && word.eng2eng.sentence.SNT_text != null) {
        TortevioString bstr = new TortevioString(40, "white", "#FFFF00");
        bstr.setLineWidth(777);
        // After splitting on '^', the parts at odd positions are the marked words, so "I ^run^
        // fast" yields "run".
        string[] array_sentence = word.eng2eng.sentence.SNT_text.Split('^');

        List<string> split_sentence = new List<string>();
        for(int par_idx = 0 ; par_idx < array_sentence.Length ; par_idx ++){
            if(par_idx % 2 == 1){
                split_sentence.Add(array_sentence[par_idx]);
            }
        }
        // The sentence is wrapped to width 777 with its carets removed. Each wrapped line then
        // gets carets put back around every marked word before SetColorTag, because the markers
        // were stripped before wrapping.
        List<TortevioFont> input_sentence =  bstr.setString(StringUtils.replaceAll(word.eng2eng.sentence.SNT_text, "^", ""));
        // Lines are stacked upward from y 905 in steps of 70, so two lines start at 765 and 835.
        int sentence_y = 905 - (input_sentence.Count * 70);
        for(int idx = 0; idx < input_sentence.Count; idx ++) {
            TortevioFont bf = input_sentence[idx];
 
            string test = bf.getStringTrim();
            for(int sIdx = 0; sIdx < split_sentence.Count; sIdx++){
                test = test.Replace(split_sentence[sIdx],  "^"+split_sentence[sIdx]+"^");
            }

            test = StringUtils.SetColorTag(test,'^',"#FFFF00");
            TagText defi_text = new TagText(test).addEffect(EffectType.FLOATING).withPosition(109, sentence_y + idx * 70).withAlign(Libs.Halign.LEFT).withFont(50, ColorUtility.ToHtmlStringRGB(bf.getJColor()));
            page2.add(defi_text);
        }

        if(word.eng2eng.sentence.SNT_meaning != null) {
            page2.addAll(Conf1.getTranslation(word.eng2eng.sentence.SNT_meaning));
        }
    }

    // The sound tag is added even when there is no sentence sound; in that case it holds no url.
    TagSound sound2 = new TagSound();
    if(word.eng2eng.sentence != null && word.eng2eng.sentence.getSoundSize() > 0) {
        sound2.addUrl(word.eng2eng.sentence.SNT_sounds[0].getUrlForService());
    }
    page2.add(sound2);

    page2.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(3000 * options.getShortRate())));
    dorlebex.add(page2);

    return new TagWriter(dorlebex).toGen();
  }
}
