/*
 * Holds an episode's entries and corners with counts that treat null as empty. Both lists start
 * null, so they must be assigned before add is called.
 */
using System.Collections.Generic;

public class Episode
{
    public List<Entry> entry_List;
    public List<Corner> corner_List;

    public int getEntrySize()
    {
        if (entry_List == null) return 0;
        return entry_List.Count;
    }

    public bool hasEntries()
    {
        return getEntrySize() > 0;
    }

    public int getCornerSize()
    {
        if (corner_List == null) return 0;
        return corner_List.Count;
    }

    public bool hasCorners()
    {
        return getCornerSize() > 0;
    }

    /// <summary>
    /// The two add overloads are chosen by argument type, Entry or Corner.
    /// </summary>
    public void add(Entry obj)
    {
        entry_List.Add(obj);
    }

    public void add(Corner obj)
    {
        corner_List.Add(obj);
    }
}
