/// <summary>
/// Reads a SETVAR tag whose root is "name|value". loadTag keeps the first two columns untrimmed,
/// uses null for a missing one and sets loaded. pickLayer always returns 10.
/// </summary>
public class TagSetVarReader : TagReader
{
    public TagSetVarReader(string root) : base(root)
    {
    }

    public string pickVar()
    {
        return this.getRoot(0);
    }

    public string pickValue()
    {
        return this.getRoot(1);
    }

    public override string getTagName()
    {
        return "SETVAR";
    }

    public override string ToString()
    {
        return (this.pickVar() + "=" + this.pickValue());
    }

    public override Tag loadTag()
    {
        string[] parts = makeTwo(this.getRoot());
        string varname = parts[0];
        string val = parts[1];
        this.loaded = true;
        return new TagSetVar(varname, val);
    }

    public int pickLayer()
    {
        return 10;
    }
}
