/// <summary>
/// Plain data fields with no XML handling; PHeader adds restudy.
/// </summary>
public class Header {
    public string appname;
    public string version;
    public string device;
    public int? uid;
    public int? pidx;
}

public class PHeader : Header {
    public string restudy;
}
