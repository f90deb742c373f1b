/*
 * Holds one variable assignment as a tag: a variable name and the value to give it.
 */
using System;

public class TagSetVar : Tag
{
    private string var;
    private string value;

    public TagSetVar(string var, string value) : base()
    {
        this.var = var;
        this.value = value;
    }

    public string getVar()
    {
        return var;
    }

    public string getValue()
    {
        return value;
    }

    public string toString()
    {
        return typeof(TagSetVar).Name + " [var=" + var + ", value=" + value + "]";
    }

    public override object clone()
    {
        // ID and bindID are copied only when they are set.
        TagSetVar tag = new TagSetVar(var, value);
        if (ID != null)
        {
            tag.setID(ID);
        }
        if (bindID != null)
        {
            tag.setBindID(bindID);
        }
        return tag;
    }

    public override bool isValid()
    {
        // A name made only of spaces, such as "  ", trims to empty and fails.
        return var != null && !var.Trim().Equals("");
    }
}
