/*
 * Holds one antonym item: review flag, index, point-up chance data and a list of SynOrAnt entries.
 * The count treats a null list as empty.
 */
using System.Collections.Generic;

public class Antonyms
{
    public bool? isReview;
    public List<SynOrAnt> antonym_List = new List<SynOrAnt>();
    public int? antonyms_idx;
    public SNA_PointUpChance pointUpChance;

    public string toString()
    {
        // The list is concatenated as the List object itself, not its elements.
        return antonyms_idx + "/" + antonym_List + "/" + pointUpChance;
    }

    public int getAntonymSize()
    {
        if (antonym_List == null) return 0;
        return antonym_List.Count;
    }

    public bool hasAntonym()
    {
        return getAntonymSize() > 0;
    }

    public void add(SynOrAnt obj)
    {
        antonym_List.Add(obj);
    }
}
