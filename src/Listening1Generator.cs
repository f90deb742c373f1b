/*
 * Builds the listening exercise. Each menu item, up to the shadowing cap, gets four chained pages:
 * the picture with sound, the title lines, the translation lines, then replay and next buttons.
 * All pages are written through one TagWriter. The first three pages move on through the audio's
 * stop link, or through a 2000 auto advance when the audio fails isValid. Page IDs come from
 * getPageid, so the button page's next link can name the following item's sound page before that
 * page is built. The last item's next button points to the next-page placeholder instead.
 */
using Libs;
using System;
using System.Collections.Generic;

public class Listening1Generator : DataGenerator
{
    private MenuTagWriterOptions options;
    private List<MenuItem> menuItems;
    private const string TITLE_HEAD = "listening1";
    private const string TITLE_SOUND = "sound";
    private const string TITLE_SENTENCE = "sentence";
    private const string TITLE_TRANSLATION = "translation";
    private const string TITLE_BUTTON = "button";

    public Listening1Generator(MenuTagWriterOptions options, List<MenuItem> menuItems)
    {
        this.options = options;
        this.menuItems = menuItems;
    }

    /// <summary>
    /// Builds 'listening1.&lt;seq&gt;[.LAST].&lt;title&gt;' and wraps a seq outside 0..lastSeq.
    /// With lastSeq 2 and title 'sound', seq 3 gives 'listening1.0.sound' and seq 2 gives
    /// 'listening1.2.LAST.sound'.
    /// </summary>
    private string getPageid(int seq, int lastSeq, string title)
    {
        if (seq < 0)
        {
            seq = lastSeq;
        }
        else if (seq > lastSeq)
        {
            seq = 0;
        }
        return TITLE_HEAD + "." + seq + (seq == lastSeq ? ".LAST" : "") + "." + title;
    }

    public override string toGenInternal()
    {

        // No items means no output: the method returns null rather than an empty document.
        if (menuItems == null || menuItems.Count == 0)
        {
            return null;
        }

        TagDorlebex dorlebex = new TagDorlebex("listening");

        int itemSize = menuItems.Count;
        // A cap of 0 or less means no cap. For example, 12 items with a cap of 5 build only the
        // first 5.
        if (options.getMaxShadowingCnt() > 0)
        {
            itemSize = Math.Min(itemSize, options.getMaxShadowingCnt());
        }

        int lastSeq = itemSize - 1;
        for (int menuIdx = 0; menuIdx < itemSize; menuIdx++)
        {

            MenuItem menu = menuItems[menuIdx];
            // Parsing is called on each built item before any of its getters below are read.
            menu.Parsing();

            TagPage page_sound = new TagPage(getPageid(menuIdx, lastSeq, TITLE_SOUND));
            TagPage page_sentence = new TagPage(getPageid(menuIdx, lastSeq, TITLE_SENTENCE));
            TagPage page_translation = new TagPage(getPageid(menuIdx, lastSeq, TITLE_TRANSLATION));
            TagPage page_button = new TagPage(getPageid(menuIdx, lastSeq, TITLE_BUTTON));

            page_sound.add(new TagImage(menu.getImage()).withPosition(new Position(500, 507)));
            page_sound.add(new TagImage("tongtrans/tongtrans_border.png"));

            if (isValid(menu.getAudio()))
            {
                page_sound.add(new TagSound(menu.getAudio()).withStopNextPage(page_sentence.getName(), 700));
            }
            else
            {
                page_sound.add(new TagAutoNextPage(page_sentence.getName(), 2000));
            }
            page_sentence.setAutoPile(true);

            List<string> title_lines = StringCutter.cutInHalfIfLong(menu.getTitle(), 45);
            List<string> text_lines = StringCutter.cutInHalfIfLong(menu.getText(), 35);
            // Counts the lines on both text pages so that one shared index, decremented across
            // both loops, stacks title lines above translation lines. With 1 title and 2 text
            // lines, the indices 3, 2 and 1 give y 650, 730 and 810.
            int last_line_pos_index = title_lines.Count + text_lines.Count;
            page_sentence.add(new TagImage("tongtrans/tongtrans_sentencebg1.png").withPosition(new Position(500, 827)));
            foreach (string title_line in title_lines)
            {
                int y_position = getLineY(last_line_pos_index);
                // Only lines at index 3 or higher get the one-line background strip.
                if (last_line_pos_index >= 3)
                {
                    page_sentence.add(new TagImage("tongtrans/tongtrans_one_line.png").withPosition(new Position(500, y_position)));
                }
                page_sentence.add(new TagText(title_line).withPosition(70, y_position).withFont(new Font(60, "#ffcc33")).withAlign(Halign.LEFT));
                last_line_pos_index--;
            }

            if (isValid(menu.getAudio()))
            {
                page_sentence.add(new TagSound(menu.getAudio()).withStopNextPage(page_translation.getName(), 700).withDelay(100));
            }
            else
            {
                page_sentence.add(new TagAutoNextPage(page_translation.getName(), 2000));
            }

            page_translation.setAutoPile(true);

            foreach (string text_line in text_lines)
            {
                int y_position = getLineY(last_line_pos_index);
                if (last_line_pos_index >= 3)
                {
                    page_translation.add(new TagImage("tongtrans/tongtrans_one_line.png").withPosition(new Position(500, y_position)));
                }
                page_translation.add(new TagText(text_line).withPosition(70, y_position).withDelay(100).withFont(new Font(50, "sliver")).withAlign(Halign.LEFT));
                last_line_pos_index--;
            }
            if (isValid(menu.getAudio()))
            {
                // This stop link passes no delay, unlike the 700 on the two earlier pages.
                page_translation.add(new TagSound(menu.getAudio()).withStopNextPage(page_button.getName()));
            }
            else
            {
                page_translation.add(new TagAutoNextPage(page_button.getName(), 2000));
            }

            page_button.setAutoPile(true);

            // Replay returns to this item's sound page.
            page_button.add(new TagImage("tongtrans/replaybutton.png").withPosition(new Position(720, 918)).withClickMedia("sys_audios/effect_click.mp3").withLayer(10).withClickPage(
            new NextPage(page_sound.getName())
           ));

            TagImage nextimage = new TagImage("tongtrans/nextbutton.png").withPosition(new Position(885, 918)).withClickMedia("sys_audios/effect_click.mp3").withLayer(10);
            // The last item leaves the exercise through the placeholder ID rather than wrapping to
            // item 0.
            if (menuIdx == lastSeq) {
                nextimage.withClickPage(
               new NextPage("$PAGEID_NEXT_SYMBOL$")
               );
            }
            else {
                nextimage.withClickPage(
               new NextPage(getPageid(menuIdx + 1, lastSeq, TITLE_SOUND))
               );
            }

            page_button.add(nextimage);

            dorlebex.add(page_sound);
            dorlebex.add(page_sentence);
            dorlebex.add(page_translation);
            dorlebex.add(page_button);
        }

        return (new TagWriter(dorlebex)).toGen(false);
    }

    public static int getLineY(int line)
    {
        if (line == 0)
        {
            return 910;
        }
        return 890 - (line) * 80;
    }
}
