/*
 * Represents one page: a type, a name and an ordered list of tags. Tags and TagReaders can be
 * queued in a pending buffer. The first call to reading moves the queued tags into the list, loads
 * each reader not yet loaded, and then drops the buffer so later tags go straight into the list.
 * Most accessors call reading first, and config-style settings are kept on a TagConfig stored in
 * the same list.
 */
using System;
using System.Collections.Generic;

public class TagPage : Tag
{
    private PageType type;
    private string name;

    public const string PAGEID_BACK = "$back";
    public const string PAGEID_NEXT_SYMBOL = "$PAGEID_NEXT_SYMBOL$";
    public const string PAGEID_SKIPTO_SYMBOL = "$PAGEID_SKIPTO_SYMBOL$";
    public const string PAGEID_LAST_SYMBOL = "$PAGEID_LAST_SYMBOL$";

    public const string PAGEID_PAGING_LEFT = "$PAGEID_PAGING_LEFT$";
    public const string PAGEID_PAGING_RIGHT = "$PAGEID_PAGING_RIGHT$";


    /// <summary>
    /// Holds pending tags and readers in insertion order; it becomes null once reading has run.
    /// </summary>
    private List<object> tagOrReaders = new List<object>();
    private List<Tag> list = new List<Tag>();
    /// <summary>
    /// Holds any object a caller attaches; clone does not copy it.
    /// </summary>
    private Object obj;

    public TagPage(string name) : this(name, PageType.NORMAL)
    {
    }

    public TagPage(string name, PageType type) : base()
    {
        this.name = name;
        this.type = type;
    }

    public PageType getType()
    {
        return this.type;
    }

    public bool isError()
    {
        return this.type == PageType.ERROR;
    }

    public bool isNormal()
    {
        return this.type == PageType.NORMAL;
    }

    public bool isNext()
    {
        return this.type == PageType.NEXT;
    }

    public bool isHistory()
    {
        return this.type == PageType.HISTORY;
    }

    public bool isAutoPile()
    {
        return this.getTagConfig().isAutoPile();
    }

    public bool isNormalOrHistory()
    {
        return this.type == PageType.NORMAL || this.type == PageType.HISTORY;
    }

    public bool isNormalOrNext()
    {
        return this.type == PageType.NORMAL || this.type == PageType.NEXT;
    }

    public bool isNextOrHistory()
    {
        return this.type == PageType.NEXT || this.type == PageType.HISTORY;
    }

    public TagConfig getTagConfig()
    {
        // Searches only the list, not the pending buffer. When the list holds no TagConfig, a new
        // one is appended, so the first config call adds a tag to the page.
        int idx = list.FindIndex(tag => { return tag is TagConfig; });
        if (idx != -1)
        {
            return list[idx] as TagConfig;
        }
        TagConfig tagConfig = new TagConfig();
        list.Add(tagConfig);
        return tagConfig;
    }

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public List<Tag> getList()
    {
        reading();
        return list;
    }

    public void reading()
    {
        if (tagOrReaders == null)
        {
            return;
        }
        // Queued items keep their order and land after anything already added through add. A
        // reader whose isLoaded reports true adds nothing here.
        for (int i = 0; i < tagOrReaders.Count; i++)
        {
            if (tagOrReaders[i] is Tag)
            {
                list.Add(tagOrReaders[i] as Tag);
            }
            else if (tagOrReaders[i] is TagReader)
            {
                TagReader reader = tagOrReaders[i] as TagReader;
                if (!reader.isLoaded())
                {
                    list.Add(reader.loadTag());
                }
            }
        }
        // With the buffer set to null, later calls return at once, so this work runs only once.
        tagOrReaders = null;
    }

    public void addReader(TagReader reader)
    {
        this.tagOrReaders.Add(reader);
    }

    public void addTag(Tag tag)
    {
        // After reading has run, tags go straight into the list; before that they queue, which
        // keeps their order relative to queued readers.
        if (tagOrReaders == null)
        {
            list.Add(tag);
        } 
        else
        {
            this.tagOrReaders.Add(tag);
        }
    }

    public void add(Tag tag)
    {
        // Always appends to the list directly, even while the buffer still holds items, so such
        // tags end up ahead of the queued ones.
        list.Add(tag);
    }

    public void addAll(List<Tag> list)
    {
        if (tagOrReaders == null)
        {
            this.list.AddRange(list);
        }
        else
        {
            this.tagOrReaders.AddRange(list);
        }
    }

    public Tag get(int idx)
    {
        reading();
        if (list == null || idx < 0 || idx >= list.Count)
        {
            return null;
        }
        return list[idx];
    }

    public void remove(Tag tag)
    {
        reading();
        list.Remove(tag);
    }

    public void remove(List<Tag> tagList)
    {
        reading();
        list.RemoveAll(l =>
        {
            return tagList.Contains(l);
        });
    }

    public void setAutoPile(bool b)
    {
        this.getTagConfig().setAutoPile(b);
    }

    public void addDelete(string id)
    {
        this.getTagConfig().addDelete(id);
    }

    public void setAlert(TextTitle textTitle)
    {
        getTagConfig().setAlert(textTitle);
    }

    public void setAutoPassPage(string pageid, Condition condition)
    {
        getTagConfig().setAutoPassPage(pageid, condition);
    }

    public void addAutoNextPage(string pageid)
    {
        this.addAutoNextPage(pageid, 0);
    }

    public void addAutoNextPage(string pageid, int delay)
    {
        // Queued like other tags, so it shows up in the list only after reading.
        this.tagOrReaders.Add(new TagAutoNextPage(pageid, delay));
    }

    public void addSetvar(string var, string value)
    {
        this.tagOrReaders.Add(new TagSetVar(var, value));
    }

    public void addComm(string comm)
    {
        this.tagOrReaders.Add(new TagCommand(comm));
    }

    public TagPage clone(string name)
    {
        reading();
        TagPage tag = new TagPage(name);
        // Each tag is cloned, so the new page shares no tags with this one. The new page's type is
        // NORMAL whatever this page's type is.
        for (int i = 0; i < list.Count; i++)
        {
            tag.add(list[i].clone() as Tag);
        }
        return tag;
    }

    public override string ToString()
    {
        reading();
        return "TagPage [name=" + name + ", type=" + type + ", tags=" + string.Join(",", list) + "]";
    }

    public override object clone()
    {
        return clone(getName() + "_copied");
    }

    public Object getObject()
    {
        return obj;
    }

    public void setObject(object obj)
    {
        this.obj = obj;
    }

    public override bool isValid()
    {
        // Reading first means queued tags and loaded readers count toward validity.
        reading();
        return list != null && list.Count > 0;
    }
}
