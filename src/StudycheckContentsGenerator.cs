/*
 * Builds the word-selection page. Each word gets one clickable card, up to the point-list
 * capacity, laid out by StudycheckPointListGroup under a title taken from the lesson. Every word's
 * pass variable starts as 'pass' and a selection counter starts at 0; card clicks set both. The
 * start button carries a condition that the counter is greater than 0. With more than 10 words,
 * paging buttons move the card group.
 */
using System.Collections.Generic;
using Libs;
public class StudycheckContentsGenerator : DataGenerator
{
    private TagWriterOptions options;
    private List<BasicWord> words;

    private string lessonTitle;

    private static readonly PointListGroup pointListGroup = new StudycheckPointListGroup();

    public StudycheckContentsGenerator(TagWriterOptions options, List<BasicWord> words,string lessonTitle)
    {
        this.options = options;
        this.words = words;
        this.lessonTitle = lessonTitle;
    }

    private const string GROUP1_NAME = "group1";
    public override string toGenInternal()
    {
        TagDorlebex dorlebex = new TagDorlebex("study_check_contents");
        // A null or empty word list produces no output.
        if (words == null || words.Count <= 0) return null;
        TagPage page = new TagPage(Conf1.getStudycheckPageName());
        page.add(new TagImage("images/learning_bg.png"));
        TagImage image = new TagImage("sys_images/leedovoca_bottom_logo.png").withPosition(new Position(500, 930)).withLayer(10);
        page.add(image);

        List<string> title_lines = StringCutter.cutInHalfIfLong(lessonTitle, 25);
        string title = "단어학습하기";
        // A title cut into two or more pieces keeps only the first piece plus '...'. A null result
        // keeps the default title.
        if (title_lines != null)
		{
            if(title_lines.Count >= 2)
			{
                title = title_lines[0]+"...";
			}else
			{
                title = title_lines[0];
			}
		}
        page.add(new TagText(title).withPosition(500, 150).withFont(80, "#FFFF00"));
        for (int i = 0; i < words.Count; i++)
        {
            BasicWord word = words[i];
            if (word == null) continue;
            // This runs for every non-null word, including words beyond the card cap, which get no
            // card and keep 'pass'. getEntryidx() must have a value, or .Value throws.
            page.addSetvar(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), "pass");
        }
        page.addSetvar(Conf1.getStudycheckCntVar(), "0");
        page.addSetvar("incorrect_cnt", "0");
        for (int i = 0; i < words.Count && i < pointListGroup.getCnt(); i++) {
            // The card count, as a string, is the key for both the point list and the card image
            // variant. For example, 7 words select list '7', whose points are read by index i.
            string n = System.Math.Min(words.Count, pointListGroup.getCnt()).ToString();

            BasicWord word = words[i];
            if (word == null) continue;
            int? curcardnum = pointListGroup.getCardnum(n);
            TagImage curimage;
            // A missing card number or 1 uses the first card image; 2 uses the second, and any
            // other value uses the third.
            if (curcardnum == null || 1 == curcardnum)
                curimage = new TagImage("sys_images/studycheck_card.png|sys_images/studycheck_card_selected.png");
            else if (2 == curcardnum)
                curimage = new TagImage("sys_images/studycheck_card2.png|sys_images/studycheck_card_selected2.png");
            else
                curimage = new TagImage("sys_images/studycheck_card3.png|sys_images/studycheck_card_selected3.png");
            curimage.addEffect(EffectType.BULDING);
            curimage.addClickSetvar(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), "notpass", "pass");
            curimage.addClickSetvar(Conf1.getStudycheckCntVar(), "+1", "-1");
            // Every pronunciation URL becomes click media. A word without any pronunciations plays
            // a typing effect instead.
            if (word.getPronunciationSize() > 0)
            {
                for (int pronumber = 0; pronumber < word.getPronunciationSize(); pronumber++)
                    curimage.addClickMedia(word.pronunciations[pronumber].getProUrl_forService());
            }
            else
            {
                curimage.addClickMedia("sys_audios/effect_typing.mp3");
            }
            curimage.setLabel(word.getEntry());
            curimage.setFont(60, "white");
            UnityEngine.Vector2 point = pointListGroup.getPoint(n, i);
            curimage.setPosition(new Position((int)point.x, (int)point.y));
            curimage.addGroup(new Group(GROUP1_NAME));
            page.add(curimage);
        }
        if (hasManyPages())
        {
            page.addAll(Conf1.getRightButton("$PAGEID_PAGING_RIGHT$", 0, 983, 500, GROUP1_NAME));
            page.addAll(Conf1.getLeftButton("$PAGEID_PAGING_LEFT$", 0, 17, 500, GROUP1_NAME));
        }
        page.addAll(Conf1.getStartButton("$PAGEID_NEXT_SYMBOL$", 100, new Condition(Conf1.getStudycheckCntVar(), ConditionSign.GREATER, "0"),
            options.isKorean() ? "학습할 단어를 선택해 주세요." : "学習する単語を選択してください。"));
        dorlebex.add(page);
        return (new TagWriter(dorlebex)).toGen();
    }

    public bool hasManyPages()
    {
        // More than 10 cards means keys 11 and up, whose extra points sit one page_gap to the
        // right.
        return words.Count > 10;
    }
}
