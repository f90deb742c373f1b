/*
 * SlidePart keeps a named list of lines in insertion order, and SlideWordList collects such parts
 * in the order added.
 */
using System.Collections.Generic;

public class SlidePart
{
    private string partName;
    private List<string> lines = new List<string>();

    public SlidePart(string partName)
    {
        this.partName = partName;
    }

    public void add(string line)
    {
        lines.Add(line);
    }

    /// <summary>
    /// Appends every line of the given list, keeping its order.
    /// </summary>
    public void add(List<string> line)
    {
        lines.AddRange(line);
    }
}

public class SlideWordList
{
    private List<SlidePart> parts = new List<SlidePart>();

    private List<SlidePart> getSlideParts()
    {
        return parts;
    }

    public void add(SlidePart slidePart)
    {
        parts.Add(slidePart);
    }

    public List<SlidePart> getList()
    {
        return parts;
    }
}
