/// <summary>
/// Models a word for extra checking: entry info, pronunciation list and an ExtraCheckContents, all
/// created non-null. The getters return "" or 0 when entryInfos has been set to null.
/// </summary>
public class ExtraCheckWord
{
    public EntryInfos entryInfos = new EntryInfos();
    public System.Collections.Generic.List<Pronunciation> pronunciation_List = new System.Collections.Generic.List<Pronunciation>();
    /// <summary>
    /// The contents object starts with every field null; hasContents checks only that this object
    /// exists, not that any content is inside it.
    /// </summary>
    public ExtraCheckContents contents = new ExtraCheckContents();

    public string getEntry()
    {
        if (entryInfos == null) return "";
        return entryInfos.ENT_text;
    }

    /// <summary>
    /// Returns 0 with no entryInfos, but null when entryInfos exists without ENT_idx.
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

    public void add(Pronunciation obj) { pronunciation_List.Add(obj); }

    public bool hasContents()
    {
        return contents != null;
    }
}
