/*
 * Abstract base for tags: an ID, a bind ID, a layer and a list of bound tags, with validity and
 * cloning left to each subclass.
 */
using System.Collections.Generic;

public abstract class Tag
{
    protected string ID;
    protected string bindID;
    protected Layer layer;
    List<Tag> bindList;

    public string getID()
    {
        return ID;
    }

    public void setID(string ID)
    {
        this.ID = ID;
    }

    public string getBindID()
    {
        return bindID;
    }

    public void setBindID(string bindID)
    {
        this.bindID = bindID;
    }

    /// <summary>
    /// The list is created on the first add, so getBindList returns null until then.
    /// </summary>
    public void addToBindList(Tag tag)
    {
        if (bindList == null)
        {
            bindList = new List<Tag>();
        }
        bindList.Add(tag);
    }

    public List<Tag> getBindList()
    {
        return bindList;
    }

    /// <summary>
    /// Empties the list and resets it to null, returning the tag to its state before any add.
    /// </summary>
    public void cleanBindList()
    {
        bindList.Clear();
        bindList = null;
    }

    public Layer getLayer()
    {
        return layer;
    }

    public void setLayer(Layer layer)
    {
        this.layer = layer;
    }        

    public abstract bool isValid();
    
    
    public abstract object clone();
}
