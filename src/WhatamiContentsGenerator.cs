/*
 * Builds the clue pages of a what-am-i quiz for one word. Each sentence gets a played page and a
 * '.his' browse page carrying the same image and text. Soundless played pages advance on a timer,
 * while sound1 carries a stop link to the next played page. With several sentences, every browse
 * page and the last played page carry left, right and answer buttons, and the answer button goes
 * to the next-page placeholder. A word with a single sentence gets only an answer button, on its
 * played page.
 */
using Libs;
using System;
using System.Collections.Generic;

public class WhatamiContentsGenerator : DataGenerator
{
    private TagWriterOptions options;
    private BasicWord word;

    public WhatamiContentsGenerator(TagWriterOptions options, BasicWord word)
    {
        this.options = options;
        this.word = word;
    }


    /// <summary>
    /// Builds the browse-page ID. Like getPageid, it wraps seq: with max 2, seq -1 gives '.his.2'
    /// and seq 3 gives '.his.0', which lets the arrows cycle.
    /// </summary>
    public static string getPageidHis(BasicWord word, int seq, int max)
    {
        if (seq < 0)
        {
            seq = max;
        }
        else if (seq > max)
        {
            seq = 0;
        }
        return "whatami." + Conf1.entry2line(word.getEntry()) + ".his." + seq;
    }
    public static string getPageid(BasicWord word, int seq, int max)
    {
        if (seq < 0)
        {
            seq = max;
        }
        else if (seq > max)
        {
            seq = 0;
        }
        return "whatami." + Conf1.entry2line(word.getEntry()) + "." + seq;
    }
    public override string toGenInternal()
    {
        TagDorlebex dorlebex = new TagDorlebex("whoami");
        // Missing whoami data or an empty sentence list produces no output.
        if (word.whoami == null || word.whoami.sentences == null || word.whoami.sentences.Count <= 0)
        {
            return null;
        }


        // sntsize is the last index, not the count: 3 sentences give 2.
        int sntsize = word.whoami.sentences.Count - 1;
        for (int i = 0; i <= sntsize; i++)
        {
            Sentence snt = word.whoami.sentences[i];
            bool hasImage = false;

            TagPage page1 = new TagPage(getPageid(word, i, sntsize));
            TagPage page2 = new TagPage(getPageidHis(word, i, sntsize));
            page1.add(new TagImage("images/learning_bg.png"));
            page2.add(new TagImage("images/learning_bg.png"));

            if (snt.hasImage())
            {
                page1.add(new TagImage(snt.getFirstImageUrl_forService()).addEffect(EffectType.FLOATING).withBorder(30)
                    .withPosition(new Position(500, 500, 940, 940, false)));
                    

                // A 940x160 image is centered at (500, 500), the same center as the sentence text.
                page1.add(new TagImage("sys_images/black_40t.png").withPosition(new Position(500, 500, 940, 160, true)).addEffect(EffectType.FLOATING));

                page2.add(new TagImage(snt.getFirstImageUrl_forService()).addEffect(EffectType.FLOATING).withBorder(30)
                    .withPosition(new Position(500, 500, 940, 940, false)));

                page2.add(new TagImage("sys_images/black_40t.png").withPosition(new Position(500, 500, 940, 160, true)).addEffect(EffectType.FLOATING));

                hasImage = true;
            }

            //text
            List<string> lines = StringCutter.cutInHalfIfLong(snt.SNT_text, 45);
            if (lines != null)
            {
                // One line is centered at (500, 500). Two lines are split into a left-aligned line
                // at (30, 460) and a right-aligned one at (970, 540). No pieces past the second
                // are added.
                if (lines.Count == 1)
                {
                    page1.add(new TagText(lines[0])
                        .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
                    .withPosition(500, hasImage? 500 : 500));

                    if (i <= sntsize)
                    {
                        page2.add(new TagText(lines[0])
    .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
.withPosition(500, hasImage ? 500 : 500));
                    }

                }
                else if (lines.Count >= 2)
                {
                    page1.add(new TagText(lines[0])
                        .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
                        .withAlign(Halign.LEFT)
                    .withPosition(30, 460));

                    if (i <= sntsize)
                    {
                        page2.add(new TagText(lines[0])
                       .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
                           .withAlign(Halign.LEFT)
                       .withPosition(30, 460));
                    }

                    page1.add(new TagText(lines[1])
                        .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
                        .withAlign(Halign.RIGHT)
                    .withPosition(970, 540));

                    if (i <= sntsize)
                    {
                        page2.add(new TagText(lines[1])
                       .withFont(70, "#FFFFFF", "#FFFF00").addEffect(EffectType.FLOATING)
                           .withAlign(Halign.RIGHT)
                       .withPosition(970, 540));
                    }
                }
            }

            //sound
            if (snt.hasSound())
            {
                TagSound sound1 = new TagSound();
                TagSound sound2 = new TagSound();
                for (int j = 0; j < snt.SNT_sounds.Count; j++)
                {
                    sound1.addUrl(snt.SNT_sounds[j].getUrlForService());
                    sound2.addUrl(snt.SNT_sounds[j].getUrlForService());
                }
                // A single clip plays on both pages. With several clips, even sentences put them
                // on the played page and odd sentences on the browse page.
                if (snt.SNT_sounds.Count == 1)
                {
                    page1.add(sound1);
                    page2.add(sound2);
                }
                else
                {
                    if (i % 2 == 0) page1.add(sound1);
                    else page2.add(sound2);
                }
                // Only the played sound links onward, to the next sentence's played page, and it
                // gets no link for the last sentence.
                if (i < sntsize)
                {
                    sound1.setStopNextPage(getPageid(word, i + 1, sntsize), 500);
                }
            }
            else
            {
                // Without sound a page other than the last advances after 4000 scaled by the short rate.
                if (i < sntsize)
                {
                    page1.add(new TagAutoNextPage(getPageid(word, i + 1, sntsize), (int)(4000f * options.getShortRate())));
                }
            }

            // Button delays scale with the short rate. For example, a rate of 0.5 turns 1000 into
            // 500 and 2000 into 1000.
            if (word.whoami.sentences.Count == 1)
            {
                page1.addAll(Conf1.getAnswerButton("$PAGEID_NEXT_SYMBOL$", (int)(1000 * options.getShortRate())));
            }
            else
            {
                if (i == sntsize)
                {
                    // On the last played page, left goes to the previous browse page and right
                    // wraps to browse page 0, so viewing moves from the played chain into the
                    // browse cycle.
                    page1.addAll(Conf1.getLeftButton(getPageidHis(word, i - 1, sntsize), (int)(2000 * options.getShortRate())));
                    page1.addAll(Conf1.getRightButton(getPageidHis(word, 0, sntsize), (int)(2000 * options.getShortRate())));
                    page1.addAll(Conf1.getAnswerButton("$PAGEID_NEXT_SYMBOL$", (int)(2000 * options.getShortRate())));
                }
                // Browse arrows wrap at both ends. With 3 sentences, page 0 links left to '.his.2'
                // and page 2 links right to '.his.0'.
                page2.addAll(Conf1.getLeftButton(getPageidHis(word, i - 1, sntsize), (int)(1000 * options.getShortRate())));
                page2.addAll(Conf1.getRightButton(getPageidHis(word, i + 1, sntsize), (int)(1000 * options.getShortRate())));
                page2.addAll(Conf1.getAnswerButton("$PAGEID_NEXT_SYMBOL$", (int)(1000 * options.getShortRate())));
            }
            dorlebex.add(page1);
            if (i <= sntsize) dorlebex.add(page2);


        }

        return (new TagWriter(dorlebex)).toGen();
    }

}
