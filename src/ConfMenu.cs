/*
 * Factory helpers for menu tags. makeTopImage returns an image at (50, 105), left aligned on the
 * given layer. makeMiddleSound returns a one-element list holding a configured sound tag.
 */
using Libs;
using System.Collections.Generic;

public class ConfMenu
{
    public const string SHORT_AUDIO = "sys_audios/effect_tick2.mp3";

    public static TagImage makeTopImage(string imgpath, string ID, Layer layer, bool strong, MenuTagWriterOptions options)
    {
        TagImage out1;
        out1 = new TagImage(imgpath).withPosition(50, 105).withAlign(Halign.LEFT).withLayer(layer);
        if (strong)
        {
            out1.addEffect(EffectType.BLINK,"10","20","30","40","50");
        }
        if (ID != null)
        {
            out1.setID(ID);
        }
        return out1;
    }

    public static List<Tag> makeMiddleSound(string audio, string ID, string stopPageName, Delay delay, MenuTagWriterOptions options)
    {
        List<Tag> out1 = new List<Tag>();

        TagSound sound1 = new TagSound(audio);
        if (ID != null)
        {
            sound1.setID(ID);
        }
        // A null ID, stop page or delay leaves that setting unset, and a stop page is set with a 0
        // delay.
        if (stopPageName != null)
        {
            sound1.setStopNextPage(stopPageName, 0);
        }
        if (delay != null)
        {
            sound1.setDelay(delay);
        }
        out1.Add(sound1);
        return out1;
    }

  
}
