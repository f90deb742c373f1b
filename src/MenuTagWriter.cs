/*
 * Turns a menu into generated output by choosing one page generator for each option. MenuTagWriter
 * holds the menu. toGen builds a DataGeneratorLinker labelled with the option's label, adds either
 * an error generator or a content generator followed by a closing generator, and returns the
 * linker's result. MenuTagWriterOptions is a fixed set of shared static instances, each with a
 * lowercase value, a display label and settings changed through the chained with* methods. Those
 * with* calls write into the shared static instance, so a setting made by one caller stays in
 * effect for every later use of that option.
 */
using Libs;
using System.Collections.Generic;

public class MenuTagWriter
{
    private Menu menu;

    /// <summary>
    /// Rejects a null menu here, so toGen's null-menu branch can only be reached through the XML
    /// constructor.
    /// </summary>
    public MenuTagWriter(Menu menu)
    {
        if (menu == null)
        {
            throw new System.ArgumentException("menu is null.");
        }
        this.menu = menu;
    }

    /// <summary>
    /// Builds the menu with MenuParser.makeMenu, passing null as the second argument and forwarding
    /// immediateParsing. The result is stored without a null check; toGen reports a null menu as
    /// error output instead of throwing.
    /// </summary>
    public MenuTagWriter(string menuXml, bool immediateParsing = false)
    {
        this.menu = MenuParser.makeMenu(menuXml, null, immediateParsing);
    }

    /**
     * @return String 생성결과
     */
    public string toGen(MenuTagWriterOptions options)
    {
        if (options == null)
        {
            throw new System.ArgumentException("options is null.");
        }

        // The linker is labelled with the option's display label, e.g. "리스닝" for LISTENING.
        DataGeneratorLinker linker = new DataGeneratorLinker(options.getLabel());

        if (options == null)
        {
            linker.add(new ErrorGenerator("options is null."));
        }
        else if (menu == null)
        {
            linker.add(new ErrorGenerator("menu is null."));
        }
        else if (menu.sizeOfMenuItems() == 0)
        {
            linker.add(new ErrorGenerator("no menu items."));
        }
        else if (options == MenuTagWriterOptions.LISTENING)
        {
            linker.add(new Listening1Generator(options, menu.getMenuItems()));

            linker.add(new MenuCloseGenerator(options, "리스닝 학습", "학습이 모두 종료되었습니다."));
        }
        else if (options == MenuTagWriterOptions.SHADOWING2)
        {
            linker.add(new Shadowing2Generator(options, menu));

            linker.add(new MenuCloseGenerator(options, "쉐도잉 학습", "학습이 모두 종료되었습니다."));
        }
        else if (options == MenuTagWriterOptions.TALKSET1)
        {
            linker.add(new Talkset1Generator(options, menu));

            linker.add(new MenuCloseGenerator(options, "대화학습법", "학습이 모두 종료되었습니다."));
        }
        else if (options == MenuTagWriterOptions.TALKSET2)
        {
            linker.add(new Talkset2Generator(options, menu));

            linker.add(new MenuCloseGenerator(options, "대화학습법2", "학습이 모두 종료되었습니다."));
        }
        else
        {
            linker.add(new ErrorGenerator("Unsupported [" + options.getValue() + "]"));
        }

        if (linker == null)
        {
            return null;
        }

        return linker.toGen();
    }
}

public class MenuTagWriterOptions
{
    public enum ShadowingSound
    {
        LISTEN, SPEAK, NONE
    }

    public static readonly MenuTagWriterOptions LISTENING = new MenuTagWriterOptions("listening1", "리스닝");
    public static readonly MenuTagWriterOptions RECORD1 = new MenuTagWriterOptions("record1", "녹음하기");
    public static readonly MenuTagWriterOptions SAVE1 = new MenuTagWriterOptions("save1", "저장하기");
    public static readonly MenuTagWriterOptions SHADOWING1 = new MenuTagWriterOptions("shadowing1", "쉐도윙");
    public static readonly MenuTagWriterOptions SHADOWING2 = new MenuTagWriterOptions("shadowing2", "쉐도윙");
    public static readonly MenuTagWriterOptions SHADOWING3 = new MenuTagWriterOptions("shadowing3", "쉐도윙");
    public static readonly MenuTagWriterOptions TALKSET1 = new MenuTagWriterOptions("talkset1", "대화학습법1");
    public static readonly MenuTagWriterOptions TALKSET2 = new MenuTagWriterOptions("talkset2", "대화학습법2");
    /// <summary>
    /// DEFAULT is the same object as SHADOWING1, not a copy, so a with* call on either one changes
    /// both.
    /// </summary>
    public static readonly MenuTagWriterOptions DEFAULT = SHADOWING1;

    /// <summary>
    /// Lookup by get() only sees entries in this list.
    /// </summary>
    public static List<MenuTagWriterOptions> LIST = new List<MenuTagWriterOptions>
    {
        LISTENING,
        RECORD1,
        SAVE1,
        SHADOWING1,
        SHADOWING2,
        SHADOWING3,
        TALKSET1,
        TALKSET2,
    };

    /// <summary>
    /// value is the lowercase key matched by get and equals and returned by ToString; label is the
    /// display text passed to the linker.
    /// </summary>
    private string value;
    private string label;

    private MenuTagWriterOptions(string value) 
        : this(value, value)
    {
    }

    private MenuTagWriterOptions(string value, string label)
    {
        this.value = value;
        this.label = label;
    }

    /// <summary>
    /// The settings below start at neutral values (0, false, 1.0, NONE). They change only through
    /// the chained with* methods, which modify and return this same shared instance.
    /// </summary>
    private int maxShadowingCnt = 0;

    public int getMaxShadowingCnt()
    {
        return maxShadowingCnt;
    }

    public MenuTagWriterOptions withMaxShadowingCnt(int maxShadowingCnt)
    {
        this.maxShadowingCnt = maxShadowingCnt;
        return this;
    }

    private bool noSound = false;

    public string getValue()
    {
        return value;
    }

    public string getLabel()
    {
        return label;
    }

    /// <summary>
    /// A multiplier the generators apply to their timings, e.g. withShortRate(0.5) turns
    /// Talkset2Generator's 2200 auto-advance delay into 1100. Any value below 1.0 makes isShort
    /// true.
    /// </summary>
    private float shortRate = 1.0f;
    public float getShortRate()
    {
        return this.shortRate;
    }

    private ShadowingSound shadowingSound = ShadowingSound.NONE;

    private bool _supportSave = false;
    public MenuTagWriterOptions withSave()
    {
        this._supportSave = true;
        return this;
    }
    public bool supportSave()
    {
        return _supportSave;
    }

    private bool _supportSaveAll = false;
    public MenuTagWriterOptions withSaveAll()
    {
        this._supportSaveAll = true;
        return this;
    }
    public bool supportSaveAll()
    {
        return _supportSaveAll;
    }

    /**
     * @param shadowingSound the shadowingSound to set
     */
    public MenuTagWriterOptions withShadowingSound(ShadowingSound shadowingSound)
    {
        this.shadowingSound = shadowingSound;
        return this;
    }

    /**
     * 쉐도잉에서 어떤사운드를 재생하는지 여부를 반환
     * @return ShadowingSound
     */
    public ShadowingSound getShadowingSound()
    {
        return shadowingSound;
    }

    public MenuTagWriterOptions withShortRate(float shortRate)
    {
        this.shortRate = shortRate;
        return this;
    }

    public bool isNoSound()
    {
        return noSound;
    }

    public MenuTagWriterOptions withNoSound(bool noSound)
    {
        this.noSound = noSound;
        return this;
    }

    public bool isShort()
    {
        return shortRate < 1.0f;
    }

    /// <summary>
    /// Lowercases only the argument, so "Talkset1" matches the stored "talkset1". A null argument
    /// matches only an instance whose value is null, and none of the listed instances has a null
    /// value.
    /// </summary>
    public bool equals(string value)
    {
        if ((this.value == null && value == null) || 
            (this.value != null && value != null && this.value.Equals(value.ToLower())))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans LIST in order and returns the first match, or null when nothing matches, including for
    /// null input.
    /// </summary>
    public static MenuTagWriterOptions get(string value)
    {
        foreach (MenuTagWriterOptions item in LIST)
        {
            if (item.equals(value))
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// Falls back to DEFAULT for unknown or null input, so this never returns null.
    /// </summary>
    public static MenuTagWriterOptions getOrDefault(string value)
    {
        MenuTagWriterOptions cmd = MenuTagWriterOptions.get(value);
        if (cmd == null)
        {
            return MenuTagWriterOptions.DEFAULT;
        }
        return cmd;
    }

    /// <summary>
    /// Returns "-" as the label when the value is not one of the listed options.
    /// </summary>
    public static string getLabel(string value)
    {
        MenuTagWriterOptions cmd = MenuTagWriterOptions.get(value);
        if (cmd != null)
        {
            return cmd.getLabel();
        }
        else
        {
            return "-";
        }
    }
    /// <summary>
    /// Returns a nullable bool so that a null argument gives null rather than false. Otherwise it
    /// compares the two values, not the references.
    /// </summary>
    public bool? equals(MenuTagWriterOptions obj)
    {
        if (obj == null)
        {
            return null;
        }
        return getValue().Equals(obj.getValue());
    }
    public override string ToString()
    {
        return this.value;
    }
}
