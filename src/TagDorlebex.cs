/*
 * Holds a named, ordered list of TagPage objects and looks pages up by position or by name.
 * Lookups through get and getPage call reading on the page they return, so its pending tags are
 * moved into its list before the caller sees it. clone builds a new collection from clones of each
 * page.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TagDorlebex : Tag
{
    /// <summary>
    /// Starts empty; after unlink sets it to null, getPageCnt reports 0 and get returns null.
    /// </summary>
    private List<TagPage> pageList = new List<TagPage>();
    private string name;

    public void unlink()
    {
        if (pageList != null)
        {
            pageList.Clear();
            pageList = null;
        }
    }

    public TagDorlebex(string name) : base()
    {
        this.name = name;
    }

    public string getName()
    {
        return name;
    }

    public  List<TagPage> getPageList()
    {
        return pageList;
    }

    public int getPageCnt()
    {
        if (pageList == null)
        {
            return 0;
        }
        return pageList.Count;
    }

    public TagPage get(int idx)
    {
        // Any index outside 0..Count-1, or a missing list, yields null rather than throwing.
        if (pageList == null || idx < 0 || idx >= pageList.Count)
        {
            return null;
        }
        pageList[idx].reading();
        return pageList[idx];
    }

    public TagPage getFirstPage()
    {
        return get(0);
    }

    public void add(TagPage tagPage)
    {
        // Contains compares with Equals, so adding a page equal to one already held throws; addAll
        // below makes no such check.
        if (pageList.Contains(tagPage))
        {
            throw new ArgumentException("tagPage is existed..");
        }
        pageList.Add(tagPage);
    }

    public void addAll(List<TagPage> tagPage)
    {
        pageList.AddRange(tagPage);
    }

    public void remove(TagPage tagPage)
    {
        pageList.Remove(tagPage);
    }

    public void removeAll(List<TagPage> list)
    {
        // Removes every page that appears in the given list and keeps the order of the rest.
        pageList.RemoveAll(l =>
        {
            return list.Contains(l);
        });
    }

    public void remove(string pagename)
    {
        // The lookup goes through getPage, so the name gets the same ']' handling and the page is
        // read before it is removed.
        TagPage page = getPage(pagename);
        if (page != null)
        {
            remove(page);
        }
    }

    public TagPage getPage(string pagename)
    {
        if (pagename == null)
        {
            return null;
        }
        // A name without ']' gets one appended before matching, so "intro" is compared as
        // "intro]"; the first page whose name equals the result wins.
        if (pagename.IndexOf(']') == -1)
        {
            pagename += "]";
        }
        int idx = pageList.FindIndex(page => {
            return page.getName() != null && page.getName().Equals(pagename);
        });
        if (idx == -1)
        {
            return null;
        }
        pageList[idx].reading();
        return pageList[idx];
    }

    public string toString()
    {
        return typeof(TagDorlebex).Name + " [name=" + name + ", pageList=" + pageList + "]";
    }

    public override object clone()
    {
        // The copy's name gets the "_copied" suffix, and each page is cloned through
        // TagPage.clone, which renames it the same way.
        TagDorlebex tag = new TagDorlebex(name + "_copied");
        for (int i = 0; i < pageList.Count; i++)
        {
            tag.add((TagPage)pageList[i].clone());
        }
        return tag;
    }

    public override bool isValid()
    {
        return pageList != null && pageList.Count > 0;
    }
}
