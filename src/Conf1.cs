/*
 * Shared layout and naming settings for the lesson page generators: colors, font sizes, timings
 * and sound paths as constants, builders for per-entry progress variable names, and factory
 * methods that each return a list of ready-made tags such as navigation buttons, the translation
 * icon and the top bar. Variable names join a fixed prefix with entry2line(entry, entryidx), so
 * each test kind keeps its own value per entry and index. Button factories put an image at a fixed
 * position and layer, with a click sound and a NextPage target. Nothing here keeps state between
 * calls.
 */
using System.Collections.Generic;
public class Conf1 {
    public const string COLOR_ENTRY_STUDYCHECK = "white";
    public const string COLOR_ENTRY = "#FFFF00";
    public const string COLOR_ENTRY_ETY = "#999900";
    public const string COLOR_QUIZITEM = "black";
    public const string COLOR_MEANING = "#eeeeee";
    public const int BORDER_STUDY = 20;
    public const string COLOR_SENTENCE = "#FFFFFF";
    public const string COLOR_TRANSLATION = "#eeeeff";
    public const string ENTRYIDX_BEGIN = "_";
    public const string ENTRYIDX_END = "_";
    public const string ENTRY_BEGIN = "(";
    public const string ENTRY_END = ")";
    public const int SIZE_ENTRY_BIG = 100;
    public const int SIZE_ENTRY = 80;
    public const int SIZE_ENTRY_SMALL = 60;
    public const int SIZE_MEANING = 75;
    public const int SIZE_SENTENCE = 70;
    public const int SIZE_SENTENCE_SMALL = 50;
    public const int SIZE_TRANSLATION = 60;
    public const int SIZE_TRANSLATION_SMALL = 45;
    public const string VALUE_PASS = "pass";
    public const string VALUE_NOTPASS = "notpass";
    public const string VALUE_ZERO = "0";
    public const string VAR_CORRECT_CNT = "correct_cnt";
    public const string VAR_INCORRECT_CNT = "incorrect_cnt";
    public const int TIME_QUIZ_INCORRECT1 = 500;
    public const int TIME_QUIZ_INCORRECT2 = 1500;
    public const string SHORT_AUDIO = "sys_audios/effect_tick2.mp3";
    public const int X_BUTTON = 910;
    public const int Y_BUTTON = 930;
    public const string ACTUAL_TEST_TYPE_IMAGE = "1";
    public const string ACTUAL_TEST_TYPE_NOIMAGE = "2";
    public const string SOUND_INCORRECT = "sys_audios/effect_incorrect.mp3";
    public const string SOUND_CORRECT = "sys_audios/effect_correct.mp3";
    public const string TRANSLATION = "TRANSLATION";
    /// <summary>
    /// These three page id symbols take TagPage's values, so callers can reach them through this
    /// class as well.
    /// </summary>
    public const string PAGEID_NEXT_SYMBOL = TagPage.PAGEID_NEXT_SYMBOL;
    public const string PAGEID_LAST_SYMBOL = TagPage.PAGEID_LAST_SYMBOL;
    public const string PAGEID_SKIPTO_SYMBOL = TagPage.PAGEID_SKIPTO_SYMBOL;
    /// <summary>
    /// Builds the variable name by appending the indexed entry form. For example, entry "ice cream"
    /// at index 2 gives "var.guessingquiz._2_ice_cream". The other per-entry builders below follow
    /// the same pattern with their own prefixes.
    /// </summary>
    public static string getGuessingQuizPassVar(string entry, int entryidx) {
        return "var.guessingquiz." + entry2line(entry, entryidx);
    }
    public static string getEntryTestPassVar(string entry, int entryidx) {
        return "var.entrytest." + entry2line(entry, entryidx);
    }
    public static string getStudycheckPageName() {
        return "studycheck_contents";
    }
    public static string getStudycheckCntVar() {
        return "var.studycheck.cnt";
    }
    public static string getBasicTestWrongCntVar(string entry, int entryidx) {
        return "var.basictest.wrongcnt." + entry2line(entry, entryidx);
    }
    public static string getActualTestPassVar(string entry, int entryidx) {
        return "var.actualtest." + entry2line(entry, entryidx);
    }
    public static string getActualTestWrongCntVar(string entry, int entryidx) {
        return "var.actualtest.wrongcnt." + entry2line(entry, entryidx);
    }
    public static string getActualTestTypeVar(string entry, int entryidx) {
        return "var.actualtest.type." + entry2line(entry, entryidx);
    }
    public static string getLPointVar() {
        return "var.lpoint";
    }
    /// <summary>
    /// Bracketed form used inside page ids: spaces and apostrophes become underscores and carets
    /// are dropped, so "rock 'n' roll^" gives "(rock__n__roll)". A null entry gives null.
    /// </summary>
    public static string entry2line(string entry) {
        if (entry != null) {
            return ENTRY_BEGIN + entry.Replace(" ", "_").Replace("'", "_").Replace("^", "") + ENTRY_END;
        }
        return null;
    }
    /// <summary>
    /// Indexed form used in variable names: the index is wrapped in underscores and placed before
    /// the entry. Unlike the one-argument form, this form keeps carets and adds no parentheses, so
    /// ("ice cream", 2) gives "_2_ice_cream".
    /// </summary>
    public static string entry2line(string entry, int entryidx) {
        if (entry != null) {
            return ENTRYIDX_BEGIN + entryidx + ENTRYIDX_END + entry.Replace(" ", "_").Replace("'", "_");
        }
        return null;
    }
    /// <summary>
    /// Checks whether the line holds the "_n_" marker that entry2line(entry, n) puts before the
    /// entry, so index 2 matches "var.actualtest._2_ice_cream". A null index or a null line gives
    /// false.
    /// </summary>
    public static bool hasEntryidx(int? entryidx, string line) {
        if (line == null || entryidx == null) {
            return false;
        }
        return line.IndexOf(ENTRYIDX_BEGIN + entryidx + ENTRYIDX_END) >= 0;
    }
    /// <summary>
    /// The default position takes its coordinates from SIZE_SENTENCE_SMALL and
    /// TIME_QUIZ_INCORRECT1, that is (50, 500), and sets no target group.
    /// </summary>
    public static List<Tag> getLeftButton(string pageid, int delay) {
        return getLeftButton(pageid, delay, SIZE_SENTENCE_SMALL, TIME_QUIZ_INCORRECT1, null);
    }
    /// <summary>
    /// Side buttons use layer 9, one below the layer 10 of the bottom buttons in this class. The
    /// NextPage also receives 0 and the optional targetGroup.
    /// </summary>
    public static List<Tag> getLeftButton(string pageid, int delay, int vx, int vy, string targetGroup) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/leftbutton.png"});
        image.setPosition(new Position(vx, vy));
        image.setDelay(delay);
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid, 0, targetGroup));
        image.setLayer(9);
        image.addEffect(EffectType.BUTTON_LEFT);
        value.Add(image);
        return value;
    }
    public static List<Tag> getRightButton(string pageid, int delay) {
        // The default right button sits at x 950, with the same y of 500 as the default left
        // button.
        return getRightButton(pageid, delay, 950, TIME_QUIZ_INCORRECT1, null);
    }
    public static List<Tag> getRightButton(string pageid, int delay, int vx, int vy, string targetGroup) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/rightbutton.png"});
        image.setPosition(new Position(vx, vy));
        image.setDelay(delay);
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid, 0, targetGroup));
        image.setLayer(9);
        image.addEffect(EffectType.BUTTON_RIGHT);
        value.Add(image);
        return value;
    }
    /// <summary>
    /// In automation mode the button is only an image with no click page. The move to pageid comes
    /// from a TagAutoNextPage that fires one scaled second after the image's delay, so a delay of
    /// 2000 with short rate 0.5 fires at 2500. Otherwise the clickable version below is built with
    /// no condition.
    /// </summary>
    public static List<Tag> getNextButton(TagWriterOptions options, string pageid, int delay) {
        if (options.IsAutomation()) {
            List<Tag> vlist = new List<Tag>();
            TagImage vimage = new TagImage(new string[]{"sys_images/nextbutton2.png"});
            vimage.setPosition(new Position(X_BUTTON, Y_BUTTON));
            vimage.setDelay(delay);
            vimage.setLayer(10);
            vlist.Add(vimage);
            vlist.Add(new TagAutoNextPage(pageid, (int)(delay + 1000f * options.getShortRate())));
            return vlist;
        }
        return getNextButton(options, pageid, delay, null, null);
    }
    /// <summary>
    /// Clicking is gated only when the condition is non-null and valid. The error text is attached
    /// only together with such a condition and is ignored otherwise.
    /// </summary>
    public static List<Tag> getNextButton(TagWriterOptions options, string pageid, int delay, Condition condition, string error) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/nextbutton.png"});
        image.setPosition(new Position(X_BUTTON, Y_BUTTON));
        image.setDelay(delay);
        if (condition != null && condition.isValid()) {
            image.setClickable(condition);
            if (error != null) {
                image.setClickableError(error);
            }
        }
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid));
        image.setLayer(10);
        value.Add(image);
        return value;
    }
    /// <summary>
    /// Returns a single small logo image at (110, 970) on layer 10.
    /// </summary>
    public static List<Tag> getLogoAndBar(string subtitle) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/leedovoca_small_logo.png"}).withPosition(new Position(110, 970)).withLayer(10);
        value.Add(image);
        return value;
    }
    /// <summary>
    /// Uses the same gating rules as the clickable next button, with the start button image in the
    /// same spot.
    /// </summary>
    public static List<Tag> getStartButton(string pageid, int delay, Condition condition, string error) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/startbutton.png"});
        image.setPosition(new Position(X_BUTTON, Y_BUTTON));
        image.setDelay(delay);
        if (condition != null && condition.isValid()) {
            image.setClickable(condition);
            if (error != null) {
                image.setClickableError(error);
            }
        }
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid));
        image.setLayer(10);
        value.Add(image);
        return value;
    }
    /// <summary>
    /// The answer and close buttons share the next button's fixed spot and layer, but they never
    /// take a click condition.
    /// </summary>
    public static List<Tag> getAnswerButton(string pageid, int delay) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/answerbutton.png"});
        image.setPosition(new Position(X_BUTTON, Y_BUTTON));
        image.setDelay(delay);
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid));
        image.setLayer(10);
        value.Add(image);
        return value;
    }
    public static List<Tag> getCloseButton(string pageid, int delay) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/closebutton.png"});
        image.setPosition(new Position(X_BUTTON, Y_BUTTON));
        image.setDelay(delay);
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.setClickPage(new NextPage(pageid));
        image.setLayer(10);
        value.Add(image);
        return value;
    }
    /// <summary>
    /// The click media list holds, in order, the TRANSLATION marker, the click sound and then the
    /// meaning text itself. A delay is set only when it is positive, so 0 or a negative value
    /// leaves the tag's own default.
    /// </summary>
    public static List<Tag> getTranslation(string meaning, int delay = 0) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/t_icon.png"});
        image.setPosition(new Position(966, 61, SIZE_SENTENCE_SMALL, 89));
        image.addClickMedia(TRANSLATION);
        image.addClickMedia("sys_audios/effect_click.mp3");
        image.addClickMedia(meaning);
        if (delay > 0) {
            image.setDelay(delay);
        }
        value.Add(image);
        return value;
    }
    /// <summary>
    /// Keeps each char that isHangul accepts and turns every other char into an underscore, so the
    /// output is as long as the input: "사과 2개" gives "사과__개". The input must not be null, because
    /// its Length is read.
    /// </summary>
    public static string hangul2line(string hangul) {
        System.Text.StringBuilder line = new System.Text.StringBuilder();
        for (int i = 0; i < hangul.Length; i++) {
            if (isHangul(hangul[i])) {
                line.Append(hangul[i]);
            } else {
                line.Append("_");
            }
        }
        return line.ToString();
    }
    /// <summary>
    /// The check is an inclusive char range from 44032 to 55215; any char outside it is treated as
    /// non-Hangul.
    /// </summary>
    static private bool isHangul(char lastChar) {
        if (lastChar >= 44032 && lastChar <= 55215) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The bar image sits at (x, 25), while the title is right-aligned by hand against x 1000. Its
    /// measured width at size 40 is divided by 1.28, the same 1000/1280 ratio that getVx uses, and
    /// 10 more is kept as a margin, so a width of 256 starts the text at x 790. A null title is
    /// drawn as empty text.
    /// </summary>
    public static List<Tag> getTopBar(string toptitle, int x) {
        List<Tag> value = new List<Tag>();
        TagImage image = new TagImage(new string[]{"sys_images/top_bar.png"});
        image.setPosition(new Position(x, 25));
        value.Add(image);
        float fx = Scenegleton<Libs.StringWidthProviderObject>.Instance.getStringWidth(toptitle, 40) / 1.28f;
        TagText text = new TagText(toptitle ?? "");
        text.setPosition(1000 - ((int)fx + 10), 29);
        text.setFont(40, "#EEEEEE");
        text.setAlign(new Libs.Align(Libs.Halign.LEFT));
        value.Add(text);
        return value;
    }
    /// <summary>
    /// Picks a font size from the label length: null or under 10 chars gives 50, under 15 gives 40,
    /// under 20 (BORDER_STUDY) gives 30, under 25 gives 25, under 30 gives 20, and anything longer
    /// gives 15. For example, a 17-char label gets 30.
    /// </summary>
    public static int getSizeOfQuizItem(string itemLabel) {
        if (itemLabel == null) {
            return SIZE_SENTENCE_SMALL;
        }
        int len = itemLabel.Length;
        if (len < 10) {
            return SIZE_SENTENCE_SMALL;
        }
        if (len < 15) {
            return 40;
        }
        if (len < BORDER_STUDY) {
            return 30;
        }
        if (len < 25) {
            return 25;
        }
        if (len < 30) {
            return BORDER_STUDY;
        }
        return 15;
    }
}
