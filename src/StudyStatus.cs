/// <summary>
/// Holds a lesson's index, title and sound URL, a part's index, title and sound URL, a user level
/// and an achievement point.
/// </summary>
public class StudyStatus
{
    public int? lessonIDX;
    public string lessonTitle;
    public string lessonSoundURL;
    public int? partIDX;
    public string partTitle;
    public string partSoundURL;
    public int? userLevel;
    public int? achievementPoint;

    public StudyStatus()
    {
    }

    /// <summary>
    /// Takes plain ints, so every numeric field is set; the empty constructor leaves all fields
    /// null.
    /// </summary>
    public StudyStatus(int lessonIDX, string lessonTitle, string lessonSoundURL, int partIDX, string partTitle,
        string partSoundURL, int userLevel, int achievementPoint)
    {
        this.lessonIDX = lessonIDX;
        this.lessonTitle = lessonTitle;
        this.lessonSoundURL = lessonSoundURL;
        this.partIDX = partIDX;
        this.partTitle = partTitle;
        this.partSoundURL = partSoundURL;
        this.userLevel = userLevel;
        this.achievementPoint = achievementPoint;
    }

    /// <summary>
    /// Joins the eight fields with "/", with null values printing as empty.
    /// </summary>
    public string tostring()
    {
        return lessonIDX + "/" + lessonTitle + "/" + lessonSoundURL + "/" + partIDX + "/" + partTitle + "/" +
            partSoundURL + "/" + userLevel + "/" + achievementPoint;
    }
}
