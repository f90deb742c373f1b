/*
 * Describes one numbered meaning of a word with an explanation, an optional example sentence, an
 * image URL and a narration URL, each URL readable raw or through FlashXmlFunc.forService.
 */
using System;

public class MultiMeaning{

    public int? MUM_no;
    public int? MUM_idx;
    public String MUM_meaning;
    public String MUM_explanation;
    public MUM_sentence MUM_sentence;
    public String MUM_image_url;
    public String MUM_narration_url;

    public String getImageUrl(){
        return this.MUM_image_url;
    }
    public String getImageUrlForService(){
        return FlashXmlFunc.forService(this.MUM_image_url);
    }
    public String getNarrationUrl(){
        return this.MUM_narration_url;
    }
    public String getNarrationUrlForService(){
        return FlashXmlFunc.forService(this.MUM_narration_url);
    }

    public Boolean hasSentence(){
        // Only checks that a sentence object exists; that sentence may still have no text or
        // sounds.
        return this.MUM_sentence!=null;
    }

    public String toString(){
        return this.MUM_no+"/"+this.MUM_idx+"/"+this.MUM_meaning+"/"+this.MUM_explanation+"/"+this.MUM_sentence+"/"+this.MUM_image_url+"/"+this.MUM_narration_url;
    }

}
