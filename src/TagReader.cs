/*
 * Turns a line-based tag script into reader objects that later build runtime tags. makeInstance
 * picks a concrete reader from the name before the first "=" and keeps the rest of the line as
 * root. addProperty then attaches NAME=value lines, keeping only names found in the shared
 * PROPERTY_NAME_LIST. A subclass's loadTag finally reads root and the properties and sets loaded.
 * Values are split into columns on every backslash or pipe character. The static make* helpers
 * turn column strings into value objects and return null for a null line, so loadTag can skip
 * unset properties.
 */
using Libs;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Subclasses supply only getTagName and loadTag; all column splitting, property lookup and number
/// parsing is shared here.
/// </summary>
public abstract class TagReader
{
    /// <summary>
    /// Untrimmed text after the first "=" of the tag line, or null when that line had no "=".
    /// </summary>
    protected string root;
    /// <summary>
    /// One list shared by every subclass and filled by the static constructor, so a name listed for
    /// any tag type is accepted by all readers.
    /// </summary>
    public static List<string> PROPERTY_NAME_LIST;
    /// <summary>
    /// Stays false until a subclass's loadTag has built its tag.
    /// </summary>
    protected bool loaded;
    /// <summary>
    /// Properties are kept in the order added, with repeated names kept as separate entries.
    /// </summary>
    private List<Property> property_list = new List<Property>();

    public TagReader(string root)
    {
        this.root = root;
    }

    public TagReader(string root, List<Property> property_list)
    {
        this.root = root;
        // The passed list itself is stored, not copied, so every reader built from it sees later
        // additions.
        this.property_list = property_list;
    }

    public abstract string getTagName();

    public bool isLoaded()
    {
        return this.loaded;
    }

    public abstract Tag loadTag();

    /// <summary>
    /// Only the first "=" splits the line, so "TEXT=a=b" gives the name "TEXT" and the root "a=b".
    /// The name must match exactly, with case and whitespace included. An unknown name returns
    /// null, and a line with no "=" yields a reader whose root is null.
    /// </summary>
    public static TagReader makeInstance(string line)
    {
        string tagName;
        string value;
        int index = line.IndexOf("=");
        if (index >= 0)
        {
            tagName = line.Substring(0, index);
            value = line.Substring(index + "=".Length);
        }
        else
        {
            tagName = line;
            value = null;
        }
        string key = tagName;
        switch (key)
        {
            case "CONFIG":
                return new TagConfigReader(value);

            case "IMAGE":
                return new TagImageReader(value);

            case "SOUND":
                return new TagSoundReader(value);

            case "MOVIE":
                return new TagMovieReader(value);

            case "SETVAR":
                return new TagSetVarReader(value);

            case "COMMAND":
                return new TagCommandReader(value);

            case "AUTO_NEXT_PAGE":
                return new TagAutoNextPageReader(value);

            case "TEXT":
                return new TagTextReader(value);
        }
        return null;
    }

    /// <summary>
    /// Name and value are trimmed after splitting at the first "=", so "FONT = 24|red" adds FONT
    /// with "24|red". A line without "=" is rejected with false.
    /// </summary>
    public bool addProperty(string line)
    {
        int index = line.IndexOf("=");
        if (index < 0)
        {
            return false;
        }
        string key = line.Substring(0, index).Trim();
        string value = line.Substring(index + 1).Trim();
        return this.addProperty(key, value);
    }

    /// <summary>
    /// A repeated name is appended rather than replaced, so getValue returns the first value and
    /// getValueList returns all of them.
    /// </summary>
    public bool addProperty(string propertyName, string propertyValue)
    {
        if (this.isValidSubtag(propertyName))
        {
            this.property_list.Add(new Property(propertyName, propertyValue));
            return true;
        }
        Debug.Log("Invalid propertyName[" + propertyName + "], propertyValue[" + propertyValue + "]");
        return false;
    }

    public bool getValueBoolean(string subtagName)
    {
        return isTrue(this.getValue(subtagName));
    }

    public bool getValueBoolean(string subtagName, int colidx)
    {
        return isTrue(this.getValue(subtagName, colidx));
    }

    /// <summary>
    /// A null subtagName counts the columns of root instead of a property. For example "a|b\c"
    /// gives 3, and a null or blank value gives 0.
    /// </summary>
    public int getColumnCnt(string subtagName)
    {
        string valueFromLine;
        if (subtagName == null)
        {
            valueFromLine = this.getRoot();
        }
        else
        {
            valueFromLine = this.getValue(subtagName);
        }
        if ((valueFromLine != null) && !valueFromLine.Trim().Equals(""))
        {
            return toSubValues(valueFromLine).Length;
        }
        return 0;
    }

    public List<Property> getList()
    {
        return this.property_list;
    }

    /// <summary>
    /// Column 0 is read as horizontal and column 1 as vertical. If neither lookup returns a value,
    /// the columns are read again in swapped order through getOrDefault. Any side still null
    /// becomes DEFAULT.
    /// </summary>
    public static Align makeAlign(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        Halign halign = Halign.get(getSubValue(subValues, 0));
        Valign valign = Valign.get(getSubValue(subValues, 1));
        if ((halign == null) && (valign == null))
        {
            halign = Halign.getOrDefault(getSubValue(subValues, 1));
            valign = Valign.getOrDefault(getSubValue(subValues, 0));
        }
        return new Align((halign != null) ? halign : Halign.DEFAULT, (valign != null) ? valign : Valign.DEFAULT);
    }

    /// <summary>
    /// Column 0 is the page name and column 1 is condition text for makeCondition; a missing column
    /// 1 gives a null condition.
    /// </summary>
    public static AutoPassPage makeAutoPassPage(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string pageName = getSubValue(subValues, 0);
        Condition condition = makeCondition(getSubValue(subValues, 1));
        return new AutoPassPage(pageName, condition);
    }

    /// <summary>
    /// Signs are tried in ConditionSign.LIST order and the first one found splits the line, so that
    /// order decides between signs whose texts overlap. For a sign whose value is "&gt;", "x &gt;
    /// 3" gives the trimmed operands "x" and "3". The result is null if no sign is found.
    /// </summary>
    public static Condition makeCondition(string line)
    {
        if (line == null)
        {
            return null;
        }
        foreach (ConditionSign sign in ConditionSign.LIST)
        {
            int index;
            // Requiring an index above 0 means a sign at the very start of the line never matches,
            // so the left operand is never empty.
            if ((index = line.IndexOf(sign.getValue())) > 0)
            {
                return new Condition(line.Substring(0, index).Trim(), sign, line.Substring(index + sign.getValue().Length).Trim());
            }
        }
        return null;
    }

    /// <summary>
    /// Columns come from getValueFromLine and stay untrimmed, unlike makeSetvar. A null or empty
    /// list returns null, and a blank line yields a SetVar with all three parts null.
    /// </summary>
    public List<SetVar> makeClickSetvarList(List<string> lines)
    {
        if ((lines == null) || (lines.Count == 0))
        {
            return null;
        }
        List<SetVar> list = new List<SetVar>();
        foreach (string line in lines)
        {
            string varname = getValueFromLine(line, 0);
            string op = getValueFromLine(line, 1);
            string expression = getValueFromLine(line, 2);
            list.Add(new SetVar(varname, op, expression));
        }
        return list;
    }

    /// <summary>
    /// "500|1000" gives start 500 and end 1000; a missing or non-integer column becomes 0.
    /// </summary>
    public static Delay makeDelay(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        int start = getSubValueInt(subValues, 0, DefaultInt.ZERO);
        int end = getSubValueInt(subValues, 1, DefaultInt.ZERO);
        return new Delay(start, end);
    }

    /// <summary>
    /// Null or empty input returns null rather than an empty list. Blank lines are skipped, so
    /// input made only of blank lines gives an empty list.
    /// </summary>
    public static List<Effect> makeEffectList(List<string> lines)
    {
        if ((lines == null) || (lines.Count == 0))
        {
            return null;
        }
        List<Effect> list = new List<Effect>();
        foreach (string line in lines)
        {
            Effect item = makeEffect(line);
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Same rules as the List overload, for values passed as separate arguments.
    /// </summary>
    public static List<Effect> makeEffectList(params string[] lines)
    {
        if ((lines == null) || (lines.Length == 0))
        {
            return null;
        }
        List<Effect> list = new List<Effect>();
        foreach (string line in lines)
        {
            Effect item = makeEffect(line);
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// The trimmed first column names the effect type, and the remaining columns are passed
    /// untrimmed as parameters, so "fade|1|2" gives parameters ["1","2"]. An unrecognised type
    /// still produces an Effect, with a null type, after an empty log line.
    /// </summary>
    public static Effect makeEffect(string line)
    {
        if ((line == null) || line.Trim().Equals(""))
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        EffectType type = EffectType.get(getSubValue(subValues, 0));
        if (type == null)
        {
            Debug.Log("");
        }
        if (subValues.Length <= 1)
        {
            return new Effect(type);
        }
        string[] array = new string[subValues.Length - 1];
        for (int i = 1; i < subValues.Length; i++)
        {
            array[i - 1] = subValues[i];
        }
        return new Effect(type, array);
    }

    /// <summary>
    /// Same layout as makeEffect: the trimmed first column names the type and later columns become
    /// untrimmed arguments, with a null type kept when the name is unknown.
    /// </summary>
    public static Extension makeExtension(string line)
    {
        if ((line == null) || line.Trim().Equals(""))
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        ExtensionType type = ExtensionType.get(getSubValue(subValues, 0));
        if (type == null)
        {
            Debug.Log("");
        }
        if (subValues.Length <= 1)
        {
            return new Extension(type);
        }
        string[] array = new string[subValues.Length - 1];
        for (int i = 1; i < subValues.Length; i++)
        {
            array[i - 1] = subValues[i];
        }
        return new Extension(type, array);
    }

    /// <summary>
    /// Returns the untrimmed first column. Split always returns at least one element, so null comes
    /// only from a null line.
    /// </summary>
    public static string makeFirst(string line)
    {
        string[] parts = makeList(line);
        if ((parts == null) || (parts.Length < 1))
        {
            return null;
        }
        return parts[0];
    }

    /// <summary>
    /// "24|red" gives size 24 with text and border colour both red. A missing colour becomes
    /// "white", a missing border copies the text colour, and a missing or non-integer size uses the
    /// DefaultInt built here.
    /// </summary>
    public static Font makeFont(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        int size = getSubValueInt(subValues, 0, new DefaultInt(0x64));
        string colorValue = getSubValue(subValues, 1);
        string borderColorValue = getSubValue(subValues, 2);
        if (colorValue == null)
        {
            colorValue = "white";
        }
        if (borderColorValue == null)
        {
            borderColorValue = colorValue;
        }
        return new Font(size, colorValue, borderColorValue);
    }

    /// <summary>
    /// Column 0, trimmed, is the group name; later columns are passed untrimmed as tag IDs.
    /// </summary>
    public static Group makeGroup(string line)
    {
        if ((line == null) || line.Trim().Equals(""))
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string name = getSubValue(subValues, 0);
        if (subValues.Length <= 1)
        {
            return new Group(name);
        }
        string[] strTagIDList = new string[subValues.Length - 1];
        for (int i = 1; i < subValues.Length; i++)
        {
            strTagIDList[i - 1] = subValues[i];
        }
        return new Group(name, strTagIDList);
    }

    /// <summary>
    /// A null or empty list returns null, and blank lines are dropped.
    /// </summary>
    public static List<Group> makeGroupList(List<string> lines)
    {
        if ((lines == null) || (lines.Count == 0))
        {
            return null;
        }
        List<Group> list = new List<Group>();
        foreach (string line in lines)
        {
            Group item = makeGroup(line);
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public static List<Group> makeGroupList(params string[] lines)
    {
        if ((lines == null) || (lines.Length == 0))
        {
            return null;
        }
        List<Group> list = new List<Group>();
        foreach (string line in lines)
        {
            Group item = makeGroup(line);
            if (item != null)
            {
                list.Add(item);
            }
        }
        return list;
    }

    public static ImagePath makeImagePath(string line)
    {
        if (line == null)
        {
            return null;
        }
        return ImagePath.make(line);
    }

    /// <summary>
    /// The match ignores case and accepts "true", "t", "yes" or "y"; anything else, including null,
    /// is false.
    /// </summary>
    public static bool isTrue(string val)
    {
        if (val != null)
        {
            val = val.ToLower();
        }
        return ((val != null) && (val.Equals("true") || (val.Equals("t") || (val.Equals("yes") || val.Equals("y")))));
    }

    /// <summary>
    /// Column 0 is the label text; columns 1 and 2 are x and y, each 0 when missing or not an
    /// integer.
    /// </summary>
    public static Label makeLabel(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string label = getSubValue(subValues, 0);
        int x = getSubValueInt(subValues, 1, DefaultInt.ZERO);
        int y = getSubValueInt(subValues, 2, DefaultInt.ZERO);
        return new Label(label, x, y);
    }

    /// <summary>
    /// A non-null line always has a column 0, so the layer is null only when that column is not
    /// integer text.
    /// </summary>
    public static Layer makeLayer(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        int? subValueInteger = getSubValueInteger(subValues, 0);
        return new Layer(subValueInteger);
    }

    public static string[] makeList(string line)
    {
        if (line == null)
        {
            return null;
        }
        return toSubValues(line);
    }

    /// <summary>
    /// "p2|300|c" gives page "p2", delay 300 and condition name "c"; a missing or non-integer delay
    /// is 0.
    /// </summary>
    public static NextPage makeNextPage(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string pageName = getSubValue(subValues, 0);
        int delay = getSubValueInt(subValues, 1, DefaultInt.ZERO);
        string condName = getSubValue(subValues, 2);
        return new NextPage(pageName, delay, condName);
    }

    /// <summary>
    /// x and y default to DefaultInt.FIVE_HUNDRED. Columns 2 and 3 become MinMaxInt bounds only
    /// when non-blank, and column 4 goes through isTrue for limitOver.
    /// </summary>
    public static Position makePosition(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        int x = getSubValueInt(subValues, 0, DefaultInt.FIVE_HUNDRED);
        int y = getSubValueInt(subValues, 1, DefaultInt.FIVE_HUNDRED);
        string minmaxLeft = getSubValue(subValues, 2);
        MinMaxInt left = ((minmaxLeft != null) && !minmaxLeft.Trim().Equals("")) ? new MinMaxInt(minmaxLeft) : null;
        string minmaxTop = getSubValue(subValues, 3);
        MinMaxInt top = ((minmaxTop != null) && !minmaxTop.Trim().Equals("")) ? new MinMaxInt(minmaxTop) : null;
        bool limitOver = isTrue(getSubValue(subValues, 4));
        return new Position(x, y, left, top, limitOver);
    }

    /// <summary>
    /// All three parts are trimmed, unlike makeClickSetvarList.
    /// </summary>
    public static SetVar makeSetvar(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string value = getSubValue(subValues, 0);
        string op = getSubValue(subValues, 1);
        string expression = getSubValue(subValues, 2);
        return new SetVar(value, op, expression);
    }

    /// <summary>
    /// Always returns exactly three untrimmed entries: "a|b" gives ["a","b",null], extra columns
    /// are dropped, and a null line gives three nulls.
    /// </summary>
    public static string[] makeThree(string line)
    {
        string[] parts = makeList(line);
        string first = ((parts != null) && (parts.Length >= 1)) ? parts[0] : null;
        string second = ((parts != null) && (parts.Length >= 2)) ? parts[1] : null;
        string third = ((parts != null) && (parts.Length >= 3)) ? parts[2] : null;
        return new string[] { first, second, third };
    }

    /// <summary>
    /// Like makeThree but with two entries, so "a|b|c" gives ["a","b"].
    /// </summary>
    public static string[] makeTwo(string line)
    {
        string[] parts = makeList(line);
        string first = ((parts != null) && (parts.Length >= 1)) ? parts[0] : null;
        string second = ((parts != null) && (parts.Length >= 2)) ? parts[1] : null;
        return new string[] { first, second };
    }

    public static TextTitle makeTextTitle(string line)
    {
        if (line == null)
        {
            return null;
        }
        string[] subValues = toSubValues(line);
        string title = getSubValue(subValues, 0);
        string classes = getSubValue(subValues, 1);
        return new TextTitle(title, classes);
    }

    public string getRoot()
    {
        return this.root;
    }

    /// <summary>
    /// Returns the untrimmed column. The result is null when root is null or blank or the index is
    /// past the last column.
    /// </summary>
    public string getRoot(int colidx)
    {
        if ((this.root == null) || this.root.Trim().Equals(""))
        {
            return null;
        }
        string[] parts = toSubValues(this.root);
        if (parts.Length <= colidx)
        {
            return null;
        }
        return parts[colidx];
    }

    /// <summary>
    /// int.Parse accepts surrounding whitespace, so an untrimmed column such as " 12" still parses.
    /// A missing column or non-integer text gives the default.
    /// </summary>
    public int getRootInt(int colidx, DefaultInt defvalue)
    {
        try
        {
            return int.Parse(this.getRoot(colidx));
        }
        catch (ArgumentNullException)
        {
            return defvalue.getValue();
        }
        catch (FormatException)
        {
            return defvalue.getValue();
        }
    }

    /// <summary>
    /// Unlike getRoot and getValue with a column, this trims the piece it returns.
    /// </summary>
    public static string getSubValue(string[] subValues, int colidx)
    {
        if ((subValues == null) || (subValues.Length <= colidx))
        {
            return null;
        }
        return subValues[colidx].Trim();
    }

    /// <summary>
    /// A missing column reaches int.Parse as null, which throws ArgumentNullException and is mapped
    /// to the default like bad text.
    /// </summary>
    public static int getSubValueInt(string[] subValues, int colidx, DefaultInt defvalue)
    {
        int value;
        try
        {
            value = int.Parse(getSubValue(subValues, colidx));
        }
        catch (ArgumentNullException)
        {
            return defvalue.getValue();
        }
        catch (FormatException)
        {
            return defvalue.getValue();
        }
        return value;
    }

    /// <summary>
    /// Non-integer text gives null instead of a default; only FormatException is caught here.
    /// </summary>
    public static int? getSubValueInteger(string[] subValues, int colidx)
    {
        try
        {
            return new int?(int.Parse(getSubValue(subValues, colidx)));
        }
        catch (FormatException)
        {
        }
        return null;
    }

    /// <summary>
    /// The name match is exact and case-sensitive, and the first matching property wins.
    /// </summary>
    public string getValue(string subtagName)
    {
        int index = this.property_list.FindIndex(subtag => subtag.getName().Equals(subtagName));
        if (index != -1)
        {
            return this.property_list[index].getValue();
        }
        return null;
    }

    /// <summary>
    /// Returns the untrimmed column, or null when the property is missing or blank or the index is
    /// past the last column.
    /// </summary>
    public string getValue(string subtagName, int colidx)
    {
        string value = this.getValue(subtagName);
        if ((value == null) || value.Trim().Equals(""))
        {
            return null;
        }
        string[] parts = toSubValues(value);
        if (parts.Length <= colidx)
        {
            return null;
        }
        return parts[colidx];
    }

    /// <summary>
    /// Same column rules as getRoot with an index, applied to an arbitrary line.
    /// </summary>
    public static string getValueFromLine(string line, int colidx)
    {
        if ((line == null) || line.Trim().Equals(""))
        {
            return null;
        }
        string[] parts = toSubValues(line);
        if (parts.Length <= colidx)
        {
            return null;
        }
        return parts[colidx];
    }

    /// <summary>
    /// A missing property or non-integer text both yield the default value.
    /// </summary>
    public int getValueInt(string subtagName, DefaultInt defvalue)
    {
        int value;
        try
        {
            value = int.Parse(this.getValue(subtagName));
        }
        catch (ArgumentNullException)
        {
            return defvalue.getValue();
        }
        catch (FormatException)
        {
            return defvalue.getValue();
        }
        return value;
    }

    public int getValueInt(string subtagName, int colidx, DefaultInt defvalue)
    {
        int value;
        try
        {
            value = int.Parse(this.getValue(subtagName, colidx));
        }
        catch (ArgumentNullException)
        {
            return defvalue.getValue();
        }
        catch (FormatException)
        {
            return defvalue.getValue();
        }
        return value;
    }

    /// <summary>
    /// A missing property or column reaches the MinMaxInt constructor as null.
    /// </summary>
    public MinMaxInt getValueMinMaxInt(string subtagName, int colidx)
    {
        return new MinMaxInt(this.getValue(subtagName, colidx));
    }

    public PlusInt getValuePlusInt(string subtagName, int colidx, DefaultInt defvalue)
    {
        return new PlusInt(this.getValueInt(subtagName, colidx, defvalue));
    }

    /// <summary>
    /// A missing property returns null rather than the default; only unparseable text gives the
    /// default, converted to float.
    /// </summary>
    public float? getValueFloat(string subtagName, DefaultInt defvalue)
    {
        float? result;
        try
        {
            string value = this.getValue(subtagName);
            result = (value != null) ? new float?(float.Parse(value)) : null;
        }
        catch (FormatException)
        {
            result = new float?(defvalue.getValue());
        }
        return result;
    }

    /// <summary>
    /// Unlike the overload above, a missing property or column also returns the default.
    /// </summary>
    public float getValueFloat(string subtagName, int colidx, DefaultInt defvalue)
    {
        try
        {
            return float.Parse(this.getValue(subtagName, colidx));
        }
        catch (ArgumentNullException)
        {
        }
        catch (FormatException)
        {
        }
        return defvalue.getValue();
    }

    /// <summary>
    /// Collects the values of every property with this name in insertion order, giving an empty
    /// list when there are none.
    /// </summary>
    public List<string> getValueList(string subtagName)
    {
        return (from subtag in this.property_list
            where subtag.getName().Equals(subtagName)
            select subtag).ToList<Property>().ConvertAll<string>(subtag => subtag.getValue());
    }

    /// <summary>
    /// A linear scan, so the repeated names in the list never change the result.
    /// </summary>
    public bool isValidSubtag(string subtagName)
    {
        foreach (string name in PROPERTY_NAME_LIST)
        {
            if (name.Equals(subtagName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The separator literal holds a backslash and a pipe, and ToCharArray makes each of them a
    /// separator. So "a|b\c" gives ["a","b","c"], empty pieces are kept ("a||b" has 3 columns), and
    /// "" gives [""].
    /// </summary>
    public static string[] toSubValues(string value)
    {
        if (value == null)
        {
            return null;
        }
        return value.Split("\\|".ToCharArray());
    }

    /// <summary>
    /// Names from several tag types are appended in sequence, so some repeat; this only lengthens
    /// the scan in isValidSubtag.
    /// </summary>
    static TagReader()
    {
        List<string> list = new List<string>();
        list.Add("ID");
        list.Add("BIND_ID");
        list.Add("ALERT");
        list.Add("AUTO_PASS_PAGE");
        list.Add("AUTO_PILE");
        list.Add("DELETE");
        list.Add("ID");
        list.Add("BIND_ID");
        list.Add("ALIGN");
        list.Add("ANGLE");
        list.Add("BORDER");
        list.Add("CLICK_PAGE");
        list.Add("CLICK_MEDIAS");
        list.Add("CLICKABLE");
        list.Add("CLICK_SETVAR");
        list.Add("SELECTED");
        list.Add("DELAY");
        list.Add("EXTENSION");
        list.Add("INPUT_MODE");
        list.Add("INPUT_NEXT_PAGE");
        list.Add("EFFECT");
        list.Add("FONT");
        list.Add("GROUP");
        list.Add("LABEL");
        list.Add("LABEL_ALIGN");
        list.Add("LAYER");
        list.Add("MEDIA_NEXT_PAGE");
        list.Add("MSGBOX");
        list.Add("POSITION");
        list.Add("ID");
        list.Add("BIND_ID");
        list.Add("DELAY");
        list.Add("LAYER");
        list.Add("LOOP_NUM");
        list.Add("MEDIA_NEXT_PAGE");
        list.Add("ID");
        list.Add("BIND_ID");
        list.Add("DELAY");
        list.Add("LAYER");
        list.Add("LOOP_NUM");
        list.Add("STOP_NEXT_PAGE");
        list.Add("ID");
        list.Add("BIND_ID");
        list.Add("ALIGN");
        list.Add("DELAY");
        list.Add("EFFECT");
        list.Add("FONT");
        list.Add("LAYER");
        list.Add("POSITION");
        PROPERTY_NAME_LIST = list;
    }
}
