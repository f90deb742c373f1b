/// <summary>
/// Carries four nullable flags for the keyboard, answer mode, precheck choice and wordset, plus an
/// optional dialog made of type, text and URL that tostringDialog prints only when dialogType is
/// set.
/// </summary>
public class Conf
{
    public bool? isVirtualKeyboard;
    public bool? isShortAnswer;
    public bool? precheck_choice;
    public bool? is_my_wordset; // false : 광고, true : 단어장 

    public string dialogType;
    public string dialogText;
    public string dialogURL;

    /// <summary>
    /// Leaves all four flags null; the two-argument constructor instead sets precheck_choice and
    /// is_my_wordset to false.
    /// </summary>
    public Conf()
    {

    }

    public Conf(bool isVirtualKeyboard, bool isShortAnswer) : this(isVirtualKeyboard, isShortAnswer, false, false)
    {

    }

    public Conf (bool isVirtualKeyboard, bool isShortAnswer, bool precheck_choice, bool is_my_wordset)
    {
        this.isVirtualKeyboard = isVirtualKeyboard;
        this.isShortAnswer = isShortAnswer;
        this.precheck_choice = precheck_choice;
        this.is_my_wordset = is_my_wordset;
    }

    /// <summary>
    /// The dialog part is appended with no separator after is_my_wordset.
    /// </summary>
    public string tostring()
    {
        return isVirtualKeyboard + "/" + isShortAnswer + "/" + precheck_choice + "/" + is_my_wordset + tostringDialog();
    }

    public string tostringDialog()
    {
        // A null dialogType hides the whole dialog, even if text or URL were set.
        if (dialogType == null) return "";
        return "dialogType=" + dialogType + ", dialogText=" + dialogText + ", dialogURL=" + dialogURL;
    }

    public void setDialog (string dialogType, string dialogText, string dialogURL)
    {
        this.dialogType = dialogType;
        this.dialogText = dialogText;
        this.dialogURL = dialogURL;
    }
}
