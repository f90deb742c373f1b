/*
 * Collects an English-to-English definition with synonyms, an image, an example sentence and a
 * list of sound URLs.
 */
using System;
using System.Collections.Generic;

/**
 * A class that handles intormation about Eng2Eng.
 */
public class Eng2eng{

    public String definition;
    public String synonyms;
    public Image image;
    public List<String> sounds = new List<String>();
    public Sentence sentence;

    public Eng2eng() {
        // The image starts as an empty Image, so it stays non-null unless it is reassigned.
        this.image = new Image();
    }

    public int getSoundSize(){
        if(this.sounds == null) return 0;
        return this.sounds.Count;
    }

    public Boolean hasSounds(){
        return this.getSoundSize()>0;
    }

    /// <summary>
    /// idx must lie from 0 to getSoundSize() minus 1; otherwise the List indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public String getSound_forService(int idx){
        return FlashXmlFunc.forService(this.sounds[idx]);
    }

    public String toString(){
        // The synonyms part and its slash are left out when synonyms is null.
        return this.definition + (this.synonyms!=null?"/"+this.synonyms:"") + "/" + this.image + "/" + this.sounds + "/" + this.sentence;
    }
}
