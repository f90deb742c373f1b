/*
 * Aggregates optional extra-check content. Deeper sentences, antonyms, synonyms and wise sayings
 * are lists. Multiple meanings, irregular verbs, irregular nouns, humors and stories are single
 * container objects. All fields start null. For lists, the count returns 0 on null and has* means
 * Count > 0. For containers, size comes from getSize while has* asks the container's isValid
 * instead.
 */
using System.Collections.Generic;

public class ExtraCheckContents
{
    public List<DeeperSentence> sentence_List;
    public List<Antonyms> antonyms_List;
    public List<Synonyms> synonyms_List;
    public MultiMeanings multiMeanings;
    public IrregularVerbs irregularVerbs;
    public IrregularNouns irregularNouns;
    public List<WiseSaying> wiseSaying_List;
    public Humors humors;
    public Stories2 stories2;
    
    public int getSentenceSize()
    {
        if (sentence_List == null) return 0;
        return sentence_List.Count;
    }

    public bool hasSentence()
    {
        return getSentenceSize() > 0;
    }

    public int getAntynomSize()
    {
        if (antonyms_List == null) return 0;
        return antonyms_List.Count;
    }

    public bool hasAntynoms()
    {
        return getAntynomSize() > 0;
    }

    public int getSynonymSize()
    {
        if (synonyms_List == null) return 0;
        return synonyms_List.Count;
    }

    public bool hasSynonyms()
    {
        return getSynonymSize() > 0;
    }

    /// <summary>
    /// Size delegates to getSize, and hasMultiMeanings uses isValid, so the two answers come from
    /// different methods.
    /// </summary>
    public int getMultiMeaningSize()
    {
        if (multiMeanings == null) return 0;
        return multiMeanings.getSize();
    }

    public bool hasMultiMeanings()
    {
        return multiMeanings != null && multiMeanings.isValid();
    }

    public int getIrregularVerbSize()
    {
        if (irregularVerbs == null) return 0;
        return irregularVerbs.getSize();
    }

    public bool hasIrregularVerbs()
    {
        return irregularVerbs != null && irregularVerbs.isValid();
    }

    public int getIrregularNounSize()
    {
        if (irregularNouns == null) return 0;
        return irregularNouns.getSize();
    }

    public bool hasIrregularNouns()
    {
        return irregularNouns != null && irregularNouns.isValid();
    }

    public int getWiseSayingSize()
    {
        if (wiseSaying_List == null) return 0;
        return wiseSaying_List.Count;
    }

    public bool hasWiseSayings()
    {
        return getWiseSayingSize() > 0;
    }

    public int getHumorSize()
    {
        if (humors == null) return 0;
        return humors.getSize();
    }

    public bool hasHumors()
    {
        return humors != null && humors.isValid();
    }

    public int getStoriesSize()
    {
        if (stories2 == null) return 0;
        return stories2.getSize();
    }

    public bool hasStories()
    {
        return stories2 != null && stories2.isValid();
    }

    /// <summary>
    /// The add overloads write into the list fields directly, which start null, so each list must
    /// be assigned first.
    /// </summary>
    public void add(DeeperSentence obj)
    {
        sentence_List.Add(obj);
    }

    public void add(WiseSaying obj)
    {
        wiseSaying_List.Add(obj);
    }

    public void add(Antonyms obj)
    {
        antonyms_List.Add(obj);
    }

    public void add(Synonyms obj)
    {
        synonyms_List.Add(obj);
    }

    /// <summary>
    /// Only three containers have setters; humors and stories2 are assigned through their public
    /// fields.
    /// </summary>
    public void set(MultiMeanings obj)
    {
        multiMeanings = obj;
    }

    public void set(IrregularNouns obj)
    {
        irregularNouns = obj;
    }

    public void set(IrregularVerbs obj)
    {
        irregularVerbs = obj;
    }
}
