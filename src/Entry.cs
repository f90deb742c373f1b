/*
 * Pairs entry info with a pronunciation list and offers getters that return "" or 0 when
 * entryInfos is null. Both fields start null.
 */
using System.Collections.Generic;

public class Entry
{
    public EntryInfos entryInfos;
    public List<Pronunciation> pronunciation_List;

    public string getEntry()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_text;
    }

    /// <summary>
    /// With no entryInfos the result is 0; with entryInfos but no ENT_idx, it is null.
    /// </summary>
    public int? getEntryidx()
    {
        if (entryInfos == null) return 0;
        return entryInfos.ENT_idx;
    }

    public string getMeaning()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_meaning;
    }

    public string getShortmeaning()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_shortMeaning;
    }

    public string getDescription()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_description;
    }

    public int getPronunciationSize()
    {
        if (pronunciation_List == null) return 0;
        return pronunciation_List.Count;
    }

    public bool hasPronunciations()
    {
        return getPronunciationSize() > 0;
    }

    /// <summary>
    /// pronunciation_List starts null, so it must be assigned before add is called.
    /// </summary>
    public void add(Pronunciation obj)
    {
        pronunciation_List.Add(obj);
    }
}
