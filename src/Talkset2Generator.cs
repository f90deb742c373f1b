/*
 * Generates the page sequence for a conversation lesson. toGenInternal walks the menu items in
 * order: each title bar becomes a chapter intro, and every other item becomes three linked pages
 * that show a speech bubble, play its audio and then offer navigation. The methods share mutable
 * state across that walk: chapter and sentence counters, the first-item flag, the talkBox layout
 * and the accumulated sentence tags. Page ids and buttons therefore depend on the items already
 * processed, and none of this state is reset between calls. Every page is built by makeTagPage,
 * which first clears whatever earlier pages left on screen.
 */
using System.Collections.Generic;
using Libs;


public class Talkset2Generator : DataGenerator
{
    #region Constants
    //좌우 아이콘이 들어갈 버튼 판의 X
    public const int LEFTRIGHT_BUTTON_XPADDING = 10;
    //좌우 아이콘이 들어갈 버튼 판의 Y
    public const int LEFTRIGHT_BUTTON_Y = 500;
    //NEXT 버튼
    public const int NEXT_BUTTON_X = 900;
    public const int NEXT_BUTTON_Y = 920;
    //PREV 버튼
    public const int PREV_BUTTON_X = 100;
    public const int PREV_BUTTON_Y = 920;
    //각 라인의 간격
    public const int MAX_LINE_CNT = 8;
    //좌우 아이콘 X
    public const int LEFT_ICON_X = 200;
    public const int RIGHT_ICON_X = 800;
    //말풍선 간격
    public const int ICON_SENTENCE_XGAP = 50;


    public const int FONTSIZE_TEXT = 60;
    public const string COLOR_LEFT = "#000000";
    public const string COLOR_LEFT_STRONG = "red";
    public const string COLOR_RIGHT = "#303030";
    public const string COLOR_RIGHT_STRONG = "red";

    /// <summary>
    /// chapteridx starts at 0 and each title bar increments it, so items before the first title bar
    /// get ids under ch0. sntidx_in_chapter is reset to 0 by a title bar and incremented once for
    /// each other item.
    /// </summary>
    private int chapteridx;
    private int sntidx_in_chapter;
    private int last_sntidx_in_chapter;

    private static int getSentenceY(int line_idx)
    {
        return PREV_BUTTON_X + (PREV_BUTTON_X * line_idx);
    }
    private static int getSentenceBgY(int line_idx)
    {
        return getSentenceY(line_idx) - 80;
    }
    private static int getIconY(int line_idx)
    {
        return getSentenceY(line_idx) - 80;
    }

    /// <summary>
    /// Every tag of one item's bubble gets this shared id (seq 7 → "seq7"), so a single delete
    /// removes the whole bubble.
    /// </summary>
    private static string getSeqID(int seq)
    {
        return "seq" + seq;
    }
    #endregion

    #region Variable
    private MenuTagWriterOptions options;
    private Menu menu;

    /// <summary>
    /// Set once the first title bar has been processed. It decides whether a chapter's first
    /// sentence links back to a title page and where the retry button leads.
    /// </summary>
    private bool is_titlebar_started = false;
    /// <summary>
    /// Fixed by the first item's type and never changed afterwards: true if that item is a title
    /// bar. It becomes the autoPile flag of every sentence start page and selects getPrevPageid's
    /// path in chapter 1.
    /// </summary>
    private bool? is_titlebar_first = null;

    /// <summary>
    /// Icons use layer 7; bubble backgrounds and text share layer 5; buttons use layer 9.
    /// </summary>
    private static readonly Layer LAYER_MAIN_BACKGROUND = new Layer(1);
    private static readonly Layer LAYER_BACKGROUND = new Layer(3);
    private static readonly Layer LAYER_ICON = new Layer(7);
    private static readonly Layer LAYER_SENTENCE = new Layer(5);
    private static readonly Layer LAYER_BUTTONS = new Layer(9);

    #region 페이지 ID
    private const string ID_HEAD = "talkset3";
    private const string PAGEIDTAIL_TITLEBAR_BG = "titlebar_bg";
    private const string PAGEIDTAIL_TITLEBAR_TITLE = "titlebar_title";
    private const string PAGEIDTAIL_SENTENCE_START = "sentence_start";
    private const string PAGEIDTAIL_SENTENCE_SOUND = "sentence_sound";
    private const string PAGEIDTAIL_SENTENCE_END = "sentence_end";
    private const string PAGEIDTAIL_SLIDE_ALL = "slide_all";
    #endregion

    #region UI ID
    private const string SID_MAINBG = "mainbg";
    private const string SID_LEFT_BUTTON = "leftbtn";
    private const string SID_RIGHT_BUTTON = "rightbtn";
    private const string SID_PREV_BUTTON = "prevbtn";
    private const string SID_NEXT_BUTTON = "nexttbtn";
    private const string SID_RETRY_BUTTON = "retrybtn";
    private const string SID_FINISH_BUTTON = "finish";
    private const string SID_ONETIME = "onetime";
    #endregion
    #endregion

    public Talkset2Generator(MenuTagWriterOptions options, Menu menu)
    {
        this.options = options;
        this.menu = menu;
    }

    /// <summary>
    /// Returns null for a negative index so the caller can skip the button. For example, (2, 3,
    /// "sentence_start") gives "talkset3.ch2.snt3.sentence_start".
    /// </summary>
    private static string getPageid(int chapteridx, int sntidx_in_chapter, string pagetail)
    {
        if (chapteridx < 0 || sntidx_in_chapter < 0)
        {
            return null;
        }
        return ID_HEAD + ".ch" + chapteridx + ".snt" + sntidx_in_chapter + "." + pagetail;
    }

    public override string toGenInternal()
    {
        if (menu == null || menu.getMenuItems() == null || menu.getMenuItems().Count == 0)
        {
            return null;
        }
        TagDorlebex dorlebex = new TagDorlebex(ID_HEAD);

        int menuItemCnt = menu.getMenuItems().Count;
        List<TagPage> pages = null;


        // Scans backward to record the seq of the last title bar. getNextPageid needs that value
        // before any page is built.
        for (int seq = menuItemCnt; seq >= 1; seq--)
        {
            MenuItem menuItem = menu.getMenuItems()[seq - 1];
            if (SubType.TITLEBAR.equals(menuItem.getSubtype()))
            {
                lastTitleBar_seq = seq;
                break;
            }
        }

        for (int seq = 1; seq <= menuItemCnt; seq++)
        {
            MenuItem menuItem = menu.getMenuItems()[seq - 1];

            bool isLastSentence = false;
            // An item is its chapter's last sentence when it is the final item or the next item is
            // a title bar. The short-circuit on seq == menuItemCnt keeps the index seq (the next
            // item) in range.
            if (seq == menuItemCnt || (
                seq <= menuItemCnt && SubType.TITLEBAR.equals(menu.getMenuItems()[seq].getSubtype())))
            {
                isLastSentence = true;
            }
            // Only the first item sets is_titlebar_first, whichever branch it takes. Pages are
            // appended in menu order.
            if (SubType.TITLEBAR.equals(menuItem.getSubtype()))
            {
                if (is_titlebar_first == null)
                {
                    is_titlebar_first = true;
                }
                pages = getTitleBarPages(seq, menuItem, options);
            }
            else if (SubType.SPEAKING.equals(menuItem.getSubtype()))
            {
                if (is_titlebar_first == null)
                {
                    is_titlebar_first = false;
                }
                pages = getSpeakingPages(seq, menuItemCnt, menuItem, true, isLastSentence, options);
            }
            else
            {
                if (is_titlebar_first == null)
                {
                    is_titlebar_first = false;
                }
                pages = getSpeakingPages(seq, menuItemCnt, menuItem, false, isLastSentence, options);
            }
            dorlebex.addAll(pages);
        }

        return new TagWriter(dorlebex).toGen();
    }

    /// <summary>
    /// Backgrounds from the latest title bar. makeTagPage_slideAll copies them into each slide-all
    /// page; they stay null until a title bar has been seen.
    /// </summary>
    TagImage tagImage_mainbg = null;
    TagImage tagImage_chapterbg = null;
    /// <summary>
    /// The slide-all page being built; it collects the current slide's tags so the whole slide can
    /// be shown again once a new slide begins.
    /// </summary>
    TagPage tagPage_slideAll = null;

    #region TitleBar
    /// <summary>
    /// Builds two pages for each title bar. The first is a background page whose right button leads
    /// to the title page. The second is an auto-piled title page, with a left button back to the
    /// background and a right button to the chapter's first sentence (snt1 sentence_start). The
    /// counters are advanced before any id is computed, so both pages and the prev/next chapter
    /// buttons use the new chapter index.
    /// </summary>
    public List<TagPage> getTitleBarPages(int seq, MenuItem menuItem, MenuTagWriterOptions options)
    {
        List<TagPage> pages = new List<TagPage>();
        is_titlebar_started = true;
        last_sntidx_in_chapter = sntidx_in_chapter;
        chapteridx++;
        sntidx_in_chapter = 0;
        //한 챕터가 끝났으니 TalkBox 청소
        talkBox.clean();

        string pageid_titlebar_bg = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_TITLEBAR_BG);
        string pageid_titlebar_title = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_TITLEBAR_TITLE);
        string pageid_first_sentence = getPageid(chapteridx, 1, PAGEIDTAIL_SENTENCE_START);
        string pageid_slide_all = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_SLIDE_ALL);
        string pageid_prev = getPrevPageid(seq);
        string pageid_next = getNextPageid(seq);
        //타이틀바_배경
        TagPage page = makeTagPage(seq,
            pageid_titlebar_bg,
            false, //autoPile
            null,
            getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_TITLEBAR_TITLE),
            pageid_prev,
            pageid_next);


        // Reads the menu's first background item on every title bar, so the menu must have at
        // least one.
        tagImage_mainbg = new TagImage(menu.getBgItems()[0].getImage());
        tagImage_mainbg.setLayer(LAYER_MAIN_BACKGROUND);
        tagImage_mainbg.setID(SID_MAINBG);
        page.add(tagImage_mainbg);
        tagImage_chapterbg = new TagImage(menuItem.getImage());
        tagImage_chapterbg.setLayer(LAYER_BACKGROUND);
        page.add(tagImage_chapterbg);
        // Each chapter starts a fresh slide-all page that holds only the two background images.
        tagPage_slideAll = makeTagPage_slideAll(pageid_slide_all);


        pages.Add(page);


        //타이틀바_이펙트
        page = makeTagPage(seq,
            pageid_titlebar_title,
            true, //autoPile
            pageid_titlebar_bg,
            pageid_first_sentence,
            pageid_prev,
            pageid_next);



        // The overlay gets SID_ONETIME, which makeTagPage deletes on every later page, so the
        // title banner disappears once the next page opens.
        TagImage tagImage_chapterComment = new TagImage("sys_images/black_50t.png")
            .withPosition(new Position(LEFTRIGHT_BUTTON_Y, LEFTRIGHT_BUTTON_Y, 1000, 160, true));
        tagImage_chapterComment.setLabel(menuItem.getTitle());
        tagImage_chapterComment.setLayer(LAYER_SENTENCE);
        tagImage_chapterComment.setID(SID_ONETIME);
        page.add(tagImage_chapterComment);

        if (menuItem.getAudio() != null && !options.isNoSound())
        {
            page.add(new TagSound(menuItem.getAudio()));
        }

        pages.Add(page);
        return pages;
    }
    #endregion


    #region SpeakingData
    /// <summary>
    /// Builds three pages for each item, chained start → sound → end. The start page shows a
    /// non-speaking item's bubble, or plays a cue for a speaking item. The sound page shows a
    /// speaking item's bubble and plays its audio. The end page carries the navigation buttons.
    /// Without audio, or with noSound, each step auto-advances after 2200 × shortRate, which is
    /// 2200 at the default rate.
    /// </summary>
    public List<TagPage> getSpeakingPages(int seq, int lastSeq, MenuItem menuItem, bool isSpeaking, bool isLastSentence, MenuTagWriterOptions options)
    {
        List<TagPage> pages = new List<TagPage>();

        sntidx_in_chapter++;

        TalkBoxResult talkBoxResult = null;

        //textarea에서 \n은 <br> 대체 됨 (talkbox를 위해서는 \n을 주어야한다. \n replace X)
        List<string> sentences = StringCutter.splits(menuItem.getTitle(), 45);
        string pageid_prev = getPrevPageid(seq);
        string pageid_next = getNextPageid(seq);
        string pageid_left = null;

        //위험부담: 연속으로 눌렸을 때 처리방법
        string pageid_plainsound = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_SENTENCE_START);
        string pageid_right = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_SENTENCE_SOUND);
        string pageid_speaksound = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_SENTENCE_END);

        string pageid_xxx = "talkset2.sentence_end.ch1.snt2";

        if (
            (pageid_plainsound != null && pageid_plainsound.Equals(pageid_xxx))
            || (pageid_right != null && pageid_right.Equals(pageid_xxx))
            || (pageid_speaksound != null && pageid_speaksound.Equals(pageid_xxx))
            )
        {
            System.Console.WriteLine("page found -> " + pageid_xxx);
        }

        //이전 대화가 1개일 때
        if (sntidx_in_chapter <= 1)
        {
            //타이틀바가 없으면 null
            if (is_titlebar_started)
            {
                pageid_left = getPageid(chapteridx, sntidx_in_chapter - 1, PAGEIDTAIL_TITLEBAR_TITLE);
            }
            else
            {
                pageid_left = null;
            }

        }
        //이전 대화와 대화사이
        else
        {
            pageid_left = getPageid(chapteridx, sntidx_in_chapter - 1, PAGEIDTAIL_SENTENCE_START);
        }

        string pageid_right2 = null;
        // The right button points to the next item's start page. On the chapter's last sentence
        // there is no right button.
        if (isLastSentence)
        {
            pageid_right2 = null;
        }
        //다음 대화와 대화 사이 (문장(X), 대화묶음)
        else
        {
            pageid_right2 = getPageid(chapteridx, sntidx_in_chapter + 1, PAGEIDTAIL_SENTENCE_START);
        }



        // toGenInternal sets is_titlebar_first before calling this method, so the cast never meets
        // null.
        TagPage plainsoundPage = makeTagPage(seq,
            pageid_plainsound,
            (bool)is_titlebar_first,
            null,
            null,
            null,
            null);
        //다음 대화의 해제
        plainsoundPage.addDelete(getSeqID(seq));

        bool slide_full = false;


        //나레이션은 대화를 출력하지 않음
        if (sentences != null && sentences.Count > 0)
        {
            talkBoxResult = talkBox.add(seq, menuItem.getImage(), sentences);
            //분리가 일어났다면
            if (talkBoxResult.getLineIdx() == 0 && talkBoxResult.getSlideIdx() > 0)
            {
                slide_full = true;
                lastSentence_taglist.Clear();
            }
            //분리가 없었다면
            else
            {
                if (tagPage_slideAll == null)
                {
                    tagPage_slideAll = makeTagPage_slideAll(getPageid(chapteridx, sntidx_in_chapter - 1, PAGEIDTAIL_SLIDE_ALL));
                }
                tagPage_slideAll.addAll(lastSentence_taglist);
                lastSentence_taglist.Clear();
            }

            //분리가 일어났다면 이전과 이전 페이지의 slide_seqs는 레핌된다.
            if (slide_full)
            {
                // Deletes every bubble the talk box lists for the previous slide. It then ends the
                // slide-all page with an auto-advance to the previous item's start page and emits
                // that page ahead of this item's pages. The left button is pointed at it, and a
                // new slide-all page is started for the current slide.
                List<int> slide_seqs = talkBox.findSeqList(talkBoxResult.getSlideIdx() - 1);
                if (slide_seqs != null && slide_seqs.Count > 0)
                {
                    //분리가 일어났다면 이전 슬라이드는 삭제
                    foreach (var tmpSeq in slide_seqs)
                    {
                        plainsoundPage.addDelete(getSeqID(tmpSeq));
                    }
                }
                //자동넘김
                tagPage_slideAll.add(new TagAutoNextPage(getPageid(chapteridx, sntidx_in_chapter - 1, PAGEIDTAIL_SENTENCE_START)));
                pages.Add(tagPage_slideAll);
                pageid_left = tagPage_slideAll.getName();

                string pageid_slide_all = getPageid(chapteridx, sntidx_in_chapter, PAGEIDTAIL_SLIDE_ALL);
                tagPage_slideAll = makeTagPage_slideAll(pageid_slide_all);
            }

            // A non-speaking item shows its bubble on the start page; a speaking item shows it on
            // the sound page instead. In both cases the tags are also kept in lastSentence_taglist
            // for the next slide-all page.
            if (!isSpeaking)
            {
                var taglist_sentences = addSentences(seq, menuItem, sentences, talkBoxResult);
                //태그 추가
                plainsoundPage.addAll(taglist_sentences);
                //누적된 태그에 추가
                lastSentence_taglist.AddRange(taglist_sentences);
            }
            // With audio, the start page plays a click cue. A speaking item then plays a second
            // cue that moves on to the sound page; a non-speaking item moves on at once (delay 0).
            if (menuItem.hasAudio() && !options.isNoSound())
            {

                plainsoundPage.add(new TagSound("sys_audios/effect_tok.mp3"));
                if (isSpeaking)
                {
                    //버튼거치
                    plainsoundPage.add(
                        new TagSound("sys_audios/effect_dandan.mp3")
                        .withStopNextPage(pageid_right, LEFTRIGHT_BUTTON_Y)
                        );
                }
                else
                {
                    plainsoundPage.add(new TagAutoNextPage(pageid_right, 0));
                }
            }
            else
            {
                plainsoundPage.add(new TagAutoNextPage(pageid_right, (int)(2200f * options.getShortRate()) /* speed */));
            }

        }
        //나레이션인경우 다음으로 넘어가는 버튼일 뿐이다.
        else
        {
            // Narration advances to pageid_next, which is the next chapter's background page, or
            // null when no later title bar exists. Its sound and end pages are still built.
            plainsoundPage.add(new TagAutoNextPage(pageid_next));
        }

        pages.Add(plainsoundPage);

        //좌측에서 말할 차례
        TagPage speakLeftPage = makeTagPage(seq,
            pageid_right,
            true,
            null,
            null,
            null,
            null);

        if (isSpeaking && talkBoxResult != null)
        {
            var taglist_sentences = addSentences(seq, menuItem, sentences, talkBoxResult);
            //태그 추가
            speakLeftPage.addAll(taglist_sentences);
            //누적된 태그에 추가
            lastSentence_taglist.AddRange(taglist_sentences);
        }


        // The item's own audio starts after 500 × shortRate and then leads to the end page.
        if (menuItem.hasAudio() && !options.isNoSound())
        {
            speakLeftPage.add(
                new TagSound(menuItem.getAudio())
                .withDelay((int)(500f * options.getShortRate())/* speed */)
                .withStopNextPage(pageid_speaksound, LEFTRIGHT_BUTTON_Y)
                );
        }
        else
        {
            speakLeftPage.add(new TagAutoNextPage(pageid_speaksound, (int)(2200f * options.getShortRate()) /* speed */));
        }

        pages.Add(speakLeftPage);



        //좌측에서 말하기 종료차례
        TagPage speakLeftPage2 = makeTagPage(seq,
            pageid_speaksound,
            true,
            pageid_left,
            pageid_right2,
            pageid_prev,
            pageid_next);


        // The chapter's last sentence gets a retry button. It goes back to the chapter's
        // background page, or to the chapter's first sentence when no title bar has been seen. The
        // final menu item also gets a finish button whose target is the literal
        // "$PAGEID_NEXT_SYMBOL$".
        if (isLastSentence)
        {
            if (is_titlebar_started)
            {

                speakLeftPage2.add(getRetryButton(getPageid(chapteridx, 0, PAGEIDTAIL_TITLEBAR_BG)));
            }
            else
            {
                speakLeftPage2.add(getRetryButton(getPageid(chapteridx, 1, PAGEIDTAIL_SENTENCE_START)));
            }
            if (seq == lastSeq)
            {
                speakLeftPage2.add(getFinishButton("$PAGEID_NEXT_SYMBOL$"));
            }
        }

        pages.Add(speakLeftPage2);

        return pages;
    }
    #endregion

    /// <summary>
    /// Starts a page with the current main and chapter backgrounds; sentence tags are added to it
    /// later as the slide fills.
    /// </summary>
    public TagPage makeTagPage_slideAll(string pageid)
    {
        TagPage tagPage = new TagPage(pageid);

        if (tagImage_mainbg != null)
        {
            tagPage.add(tagImage_mainbg);
        }
        if (tagImage_chapterbg != null)
        {
            tagPage.add(tagImage_chapterbg);
        }
        return tagPage;
    }

    /// <summary>
    /// Every page first deletes all button ids, the title overlay and the next item's bubble, so
    /// nothing stays on screen after a forward or back jump. Buttons are then added only for
    /// non-null targets. autoPile is set only when it is true.
    /// </summary>
    public TagPage makeTagPage(int seq, string pageid, bool autoPile, string left_pageid, string right_pageid, string prev_pageid, string next_pageid)
    {
        TagPage tagPage = new TagPage(pageid);

        if (autoPile)
        {
            tagPage.setAutoPile(autoPile);
        }

        //이전버튼 삭제
        tagPage.addDelete(SID_LEFT_BUTTON);
        //다음버튼 삭제
        tagPage.addDelete(SID_RIGHT_BUTTON);
        //이전 문장으로
        tagPage.addDelete(SID_PREV_BUTTON);
        //다음 문장으로
        tagPage.addDelete(SID_NEXT_BUTTON);
        //재시도하기
        tagPage.addDelete(SID_RETRY_BUTTON);
        //마침버튼
        tagPage.addDelete(SID_FINISH_BUTTON);
        tagPage.addDelete(SID_ONETIME);

        tagPage.addDelete(getSeqID(seq + 1));


        if (left_pageid != null)
        {
            tagPage.add(getLeftButton(left_pageid));
        }
        if (right_pageid != null)
        {
            tagPage.add(getRightButton(right_pageid));
        }
        if (prev_pageid != null)
        {
            tagPage.add(getPrevButton(prev_pageid));
        }
        if (next_pageid != null)
        {
            tagPage.add(getNextButton(next_pageid));
        }

        return tagPage;
    }

    /// <summary>
    /// From chapter 2 on, this links back to the previous chapter's background page. In chapter 1,
    /// a link exists only when the menu did not start with a title bar; it then points to
    /// talkset3.ch0.snt1.sentence_start, the first item before that title bar. In every other case
    /// it returns null, so there is no prev button.
    /// </summary>
    private string getPrevPageid(int seq)
    {
        //이전 챕터가 있을 때
        if (chapteridx > 1)
        {
            return getPageid(chapteridx - 1, 0, PAGEIDTAIL_TITLEBAR_BG);
        }
        //처음 챕터일 때
        else if (chapteridx == 1)
        {
            //타이틀 바가 있는 경우 없는 경우
            if (is_titlebar_first == false)
            {
                return getPageid(chapteridx - 1, 1, PAGEIDTAIL_SENTENCE_START);
            }
        }
        return null;
    }
    private int? lastTitleBar_seq = null;
    /// <summary>
    /// Example for items [title, s, s, title, s]: lastTitleBar_seq is 4. Seqs 1–3 get a next button
    /// to ch2's background page (chapteridx is already 1 at that point), and seqs 4–5 get none.
    /// Returns null when the menu has no title bar.
    /// </summary>
    private string getNextPageid(int seq)
    {
        //다음 챕터가 있을 때
        if (lastTitleBar_seq != null && seq < lastTitleBar_seq)
        {
            return getPageid(chapteridx + 1, 0, PAGEIDTAIL_TITLEBAR_BG);
        }
        return null;
    }

    /// <summary>
    /// All bubble tags share getSeqID(seq) and a delay of 100. A left bubble puts its icon at x 200
    /// aligned right and its text at x 250 aligned left; a right bubble mirrors this at 800 and
    /// 750. Text line i sits on row lineIdx + i, so lineIdx 2 with two lines gives y 300 and 400,
    /// with the icon and background at 220.
    /// </summary>
    private List<Tag> addSentences(int seq, MenuItem menuItem, List<string> sentences, TalkBoxResult talkBoxResult)
    {
        List<Tag> result = new List<Tag>();

        int delay = PREV_BUTTON_X;
        //아이콘
        var iconImage = new TagImage(menuItem.getImage())
            .withPosition(
                talkBoxResult.isLeft() ? LEFT_ICON_X : RIGHT_ICON_X,
                getIconY(talkBoxResult.lineIdx)
                )
            .withAlign(
                talkBoxResult.isLeft() ? Halign.RIGHT : Halign.LEFT,
                Valign.TOP
                );
        iconImage.setID(getSeqID(seq));
        iconImage.setLayer(LAYER_ICON);
        iconImage.setDelay(delay);
        result.Add(iconImage);
        //대화배경
        var sentenceBgImage = new TagImage(getSentenceBg(sentences, talkBoxResult))
            .withPosition(
                talkBoxResult.isLeft() ? LEFT_ICON_X : RIGHT_ICON_X,
                getSentenceBgY(talkBoxResult.lineIdx)
                )
            .withAlign(
                talkBoxResult.isLeft() ? Halign.LEFT : Halign.RIGHT,
                Valign.TOP
                );
        sentenceBgImage.setID(getSeqID(seq));
        sentenceBgImage.setLayer(LAYER_SENTENCE);
        sentenceBgImage.setDelay(delay);

        result.Add(sentenceBgImage);
        //대화(문장)
        for (int i = 0; i < sentences.Count; i++)
        {
            string sentence = sentences[i];

            TagText text = null;
            if (talkBoxResult.isLeft())
            {
                text = new TagText(sentence)
                    .withPosition(250, getSentenceY(talkBoxResult.lineIdx + i))
                    .withAlign(Halign.LEFT)
                            .withFont(FONTSIZE_TEXT, COLOR_LEFT, COLOR_LEFT_STRONG);
            }
            else
            {
                text = new TagText(sentence)
                    .withPosition(750, getSentenceY(talkBoxResult.lineIdx + i))
                    .withAlign(Halign.RIGHT)
                    .withFont(FONTSIZE_TEXT, COLOR_RIGHT, COLOR_RIGHT_STRONG);
            }
            text.setID(getSeqID(seq));
            text.setLayer(LAYER_SENTENCE);
            text.setDelay(delay);
            result.Add(text);
        }


        return result;
    }
    /// <summary>
    /// Picks the bubble image from the icon index modulo 4 (e.g. 5 → 1 → "R") and from the line
    /// count. A single line is sized by length × 100 / 45 in integer math: 12 chars at index 0 → 26
    /// → "talkset/talk11L.png"; 20 → 44 → "2"; 30 → 66 → "3"; 45 → 100 → "4". Two lines use talk24,
    /// and three or more use talk34.
    /// </summary>
    public string getSentenceBg(List<string> sentences, TalkBoxResult talkBoxResult)
    {
        string resourcePath = null;


        int area_idx = talkBoxResult.getIconIdx() % 4;
        string LR = null;

        switch (area_idx)
        {
            case 0:
                LR = "L";
                break;
            case 1:
                LR = "R";
                break;
            case 2:
                LR = "L2";
                break;
            case 3:
                LR = "R2";
                break;
        }

        if (sentences.Count == 1)
        {
            int limitByPt = sentences[0].Length * 100 / 45;

            string length = null;
            if (limitByPt < 30)
            {
                length = "1";
            }
            else if (limitByPt < 45)
            {
                length = "2";
            }
            else if (limitByPt < 70)
            {
                length = "3";
            }
            else
            {
                length = "4";
            }

            resourcePath = "talkset/talk1" + length + LR + ".png";
        }
        else if (sentences.Count == 2)
        {
            resourcePath = "talkset/talk24" + LR + ".png";
        }
        else
        {
            resourcePath = "talkset/talk34" + LR + ".png";
        }
        return resourcePath;
    }

    /// <summary>
    /// The left and right arrows both use the value 500 (LEFTRIGHT_BUTTON_Y) for y and for delay.
    /// Their ids are fixed, so makeTagPage's deletes always remove them.
    /// </summary>
    private TagImage getLeftButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }
        TagImage tagImage = new TagImage("/tongtrans/arrows_left.png")
            .withPosition(new Position(LEFTRIGHT_BUTTON_XPADDING, LEFTRIGHT_BUTTON_Y))
            .withAlign(Halign.LEFT)
            .withDelay(LEFTRIGHT_BUTTON_Y)
            .withLayer(LAYER_BUTTONS)
            .withClickPage(pageid);
        tagImage.setID(SID_LEFT_BUTTON);
        return tagImage;
    }

    private TagImage getRightButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }
        TagImage tagImage = new TagImage("/tongtrans/arrows_right.png")
            .withPosition(new Position(990, LEFTRIGHT_BUTTON_Y))
            .withAlign(Halign.RIGHT)
            .withDelay(LEFTRIGHT_BUTTON_Y)
            .withLayer(LAYER_BUTTONS)
            .withClickPage(pageid);
        tagImage.setID(SID_RIGHT_BUTTON);
        return tagImage;
    }

    /// <summary>
    /// The prev, next, retry and finish buttons appear after 500 × shortRate and play a click
    /// sound.
    /// </summary>
    private TagImage getPrevButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }
        TagImage tagImage = new TagImage("tongtrans/prevbutton.png")
            .withPosition(new Position(PREV_BUTTON_X, PREV_BUTTON_Y))
            .withClickMedia("sys_audios/effect_click.mp3")
            .withLayer(LAYER_BUTTONS)
            .withDelay(500f * options.getShortRate())
            .withClickPage(new NextPage(pageid));
        tagImage.setID(SID_PREV_BUTTON);
        return tagImage;
    }
    private TagImage getNextButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }
        TagImage tagImage = new TagImage("tongtrans/nextbutton.png")
            .withPosition(new Position(NEXT_BUTTON_X, NEXT_BUTTON_Y))
            .withClickMedia("sys_audios/effect_click.mp3")
            .withLayer(LAYER_BUTTONS)
            .withDelay(500f * options.getShortRate())
            .withClickPage(pageid);
        tagImage.setID(SID_NEXT_BUTTON);
        return tagImage;
    }

    private TagImage getRetryButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }
        //재시도하기
        TagImage tagImage = new TagImage("tongtrans/retrybutton.png")
            .withPosition(new Position(LEFTRIGHT_BUTTON_Y, PREV_BUTTON_Y))
            .withClickMedia("sys_audios/effect_click.mp3")
            .withLayer(LAYER_BUTTONS)
            .withDelay(500f * options.getShortRate())
            .withClickPage(pageid);
        tagImage.setID(SID_RETRY_BUTTON);
        return tagImage;
    }

    private TagImage getFinishButton(string pageid)
    {
        if (pageid == null)
        {
            return null;
        }

        //마침버튼
        TagImage tagImage = new TagImage("tongtrans/finishbutton.png")
            .withPosition(new Position(NEXT_BUTTON_X, PREV_BUTTON_Y))
            .withClickMedia("sys_audios/effect_click.mp3")
            .withLayer(LAYER_BUTTONS)
            .withDelay(500f * options.getShortRate())
            .withClickPage(pageid);
        tagImage.setID(SID_FINISH_BUTTON);
        return tagImage;
    }

    /// <summary>
    /// Layout state for the current chapter, built with MAX_LINE_CNT (8) and 1. add returns where
    /// each bubble lands, and findSeqList returns the seqs on a slide; clean resets it at each
    /// title bar.
    /// </summary>
    private TalkBox talkBox = new TalkBox(MAX_LINE_CNT, 1);
    /// <summary>
    /// Tags of the latest bubble that have not yet been copied into a slide-all page.
    /// </summary>
    private List<Tag> lastSentence_taglist = new List<Tag>();


}
