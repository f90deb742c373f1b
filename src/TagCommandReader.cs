/*
 * Wraps the first root value of a COMMAND line in a TagCommand, reading no properties; pickLayer
 * returns a fixed 10.
 */
using System;

public class TagCommandReader : TagReader
{

    public TagCommandReader(String comm)
        : base(comm)
    {
    }

    public override string getTagName()
    {
        return "COMMAND";
    }

    public int pickLayer()
    {
        return 10;
    }

    public override Tag loadTag()
    {
        string commStr = getRoot(0);
        this.loaded = true;
        return new TagCommand(commStr);
    }

}
