/// <summary>
/// 속성 이름=값 형태의 클래스
/// </summary>
public class Property
{
    private string name;
    private string value;

    public string getName()
    {
        return name;
    }

    public void setName(string name)
    {
        this.name = name;
    }

    public string getValue()
    {
        return value;
    }

    public void setValue(string value)
    {
        this.value = value;
    }

    public Property(string name, string value)
    {
        this.name = name;
        this.value = value;
    }

    /// <summary>
    /// Formats as name=value, so ("ALIGN", "CENTER") gives "ALIGN=CENTER"; because it is spelled in
    /// lower case it does not override object.ToString and must be called directly.
    /// </summary>
    public string toString()
    {
        return (this.name + "=" + this.value);
    }
}
