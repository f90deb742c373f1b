/*
 * Wraps a set-variable tag as a page object whose whole effect happens in Init. Init writes the
 * tag's variable into the shared TagPlayer store, so a "+N" or "-N" value changes the stored
 * number once per Init. It also takes a debug position from getNextLocation.
 */
using UnityEngine;

internal class TagSetVarObject : TagObject
{
    public const string TAG = "TagSetVarObj";
    private TagSetVar tagSetVar;

    public override Tag getTag()
    {
        return tagSetVar;
    }

    public override void release()
    {
        lock (lockObject)
        {
            base.release();
            tagSetVar = null;
        }
    }
    public TagSetVarObject Init(TagSetVar tagSetVar, string pageName, System.DateTime pageStartTime)
    {
        this.tagSetVar = tagSetVar;

        // This is for debugging.
        this.setVirtualLocation(TagPlayer.getInstance().getNextLocation());

        TagPlayer.getInstance().setVar(tagSetVar.getVar(), tagSetVar.getValue());
        return this;
    }

    public override string ToString()
    {
        if (tagSetVar == null) return null;
        return tagSetVar.toString();
    }

    /// <summary>
    /// Layer 0 when the tag has no layer.
    /// </summary>
    public override int pickLayer()
    {
        if (tagSetVar.getLayer() == null) return 0;
        else return (int)tagSetVar.getLayer().getLayerNum();
    }
}
