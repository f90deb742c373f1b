/// <summary>
/// Holds card-center coordinates for the study-check page: one PointList per card count from 1 to
/// 15, keyed by the count as a string. The constructor registers all fifteen lists with the group,
/// then appends to each list exactly as many points as its key, so list '7' gets 7 points.
/// StudycheckContentsGenerator reads the lists through getPoint(key, index) and getCardnum(key).
/// Counts up to 10 fit on one screen; counts 11 to 15 put the remainder one page_gap to the right.
/// </summary>
public class StudycheckPointListGroup : PointListGroup
{
    /// <summary>
    /// These are the keys passed to getPoint and getCardnum. The generator builds the same strings
    /// from the card count, so these values must stay the plain decimal numbers.
    /// </summary>
    public const string POINTLIST_1_COLUMN = "1";
    public const string POINTLIST_2_COLUMN = "2";
    public const string POINTLIST_3_COLUMN = "3";
    public const string POINTLIST_4_COLUMN = "4";
    public const string POINTLIST_5_COLUMN = "5";
    public const string POINTLIST_6_COLUMN = "6";
    public const string POINTLIST_7_COLUMN = "7";
    public const string POINTLIST_8_COLUMN = "8";
    public const string POINTLIST_9_COLUMN = "9";
    public const string POINTLIST_10_COLUMN = "10";
    public const string POINTLIST_11_COLUMN = "11";
    public const string POINTLIST_12_COLUMN = "12";
    public const string POINTLIST_13_COLUMN = "13";
    public const string POINTLIST_14_COLUMN = "14";
    public const string POINTLIST_15_COLUMN = "15";

    /// <summary>
    /// Grid coordinates: col2x are the two-column x positions, col3x the three-column ones, and
    /// row2x and row3x the y positions of two-row and three-row layouts.
    /// </summary>
    private const int col11 = 500;
    private const int col21 = 335;
    private const int col22 = 665;
    private const int col31 = 180;
    private const int col32 = 500;
    private const int col33 = 820;
    private const int row11 = 540;
    private const int row21 = 380;
    private const int row22 = 700;
    private const int row31 = 330;
    private const int row32 = 540;
    private const int row33 = 750;
    private const int x_gap = 20;

    /// <summary>
    /// Offset added to x for points on the second screen of lists 11 to 15, so x 200 on the second
    /// screen is stored as 1200.
    /// </summary>
    private const int page_gap = 1000;

    //new page generator
    private const int new_col_1 = 300;
    /// <summary>
    /// With new_col_1, these give the two columns of list 10. Its five rows below step by 135, from
    /// 270 to 810.
    /// </summary>
    private const int new_col_2 = 700;
    private const int new_row_gap = 135;
    private const int new_row_1 = 270;
    private const int new_row_2 = 405;
    private const int new_row_3 = 540;
    private const int new_row_4 = 675;
    private const int new_row_5 = 810;

    /// <summary>
    /// The second argument is 1, 2 or 3, the same values StudycheckContentsGenerator tests from
    /// getCardnum to choose a card image. Lists 1 to 6, 11 and 12 use 1; lists 7 to 9 and 13 to 15
    /// use 2; list 10 uses 3.
    /// </summary>
    private static readonly PointList pointList1 = new PointList(POINTLIST_1_COLUMN, 1);
    private static readonly PointList pointList2 = new PointList(POINTLIST_2_COLUMN, 1);
    private static readonly PointList pointList3 = new PointList(POINTLIST_3_COLUMN, 1);
    private static readonly PointList pointList4 = new PointList(POINTLIST_4_COLUMN, 1);
    private static readonly PointList pointList5 = new PointList(POINTLIST_5_COLUMN, 1);
    private static readonly PointList pointList6 = new PointList(POINTLIST_6_COLUMN, 1);
    private static readonly PointList pointList7 = new PointList(POINTLIST_7_COLUMN, 2);
    private static readonly PointList pointList8 = new PointList(POINTLIST_8_COLUMN, 2);
    private static readonly PointList pointList9 = new PointList(POINTLIST_9_COLUMN, 2);
    private static readonly PointList pointList10 = new PointList(POINTLIST_10_COLUMN, 3);
    private static readonly PointList pointList11 = new PointList(POINTLIST_11_COLUMN, 1);
    private static readonly PointList pointList12 = new PointList(POINTLIST_12_COLUMN, 1);
    private static readonly PointList pointList13 = new PointList(POINTLIST_13_COLUMN, 2);
    private static readonly PointList pointList14 = new PointList(POINTLIST_14_COLUMN, 2);
    private static readonly PointList pointList15 = new PointList(POINTLIST_15_COLUMN, 2);

    public StudycheckPointListGroup()
    {
        // The lists are static, so these adds run against the same shared lists each time a group
        // is constructed. StudycheckContentsGenerator keeps its group in a static field.
        this.add(pointList1);
        this.add(pointList2);
        this.add(pointList3);
        this.add(pointList4);
        this.add(pointList5);
        this.add(pointList6);
        this.add(pointList7);
        this.add(pointList8);
        this.add(pointList9);
        this.add(pointList10);
        this.add(pointList11);
        this.add(pointList12);
        this.add(pointList13);
        this.add(pointList14);
        this.add(pointList15);

        // A single card sits at the screen center, (500, 540).
        pointList1.add(500, 540);

        // Two cards share row 540 at x 335 and 665.
        pointList2.add(col21, row11);
        pointList2.add(col22, row11);

        // Three and four cards fill a 2x2 grid row by row, and three cards leave the bottom-right
        // cell empty.
        pointList3.add(col21, row21);
        pointList3.add(col22, row21);
        pointList3.add(col21, row22);

        pointList4.add(col21, row21);
        pointList4.add(col22, row21);
        pointList4.add(col21, row22);
        pointList4.add(col22, row22);

        // Five and six cards use three columns on two rows, y 380 and 700.
        pointList5.add(col31, row21);
        pointList5.add(col32, row21);
        pointList5.add(col33, row21);
        pointList5.add(col31, row22);
        pointList5.add(col32, row22);

        pointList6.add(col31, row21);
        pointList6.add(col32, row21);
        pointList6.add(col33, row21);
        pointList6.add(col31, row22);
        pointList6.add(col32, row22);
        pointList6.add(col33, row22);

        // Seven to nine cards fill a 3x3 grid row by row from the top left.
        pointList7.add(col31, row31);
        pointList7.add(col32, row31);
        pointList7.add(col33, row31);
        pointList7.add(col31, row32);
        pointList7.add(col32, row32);
        pointList7.add(col33, row32);
        pointList7.add(col31, row33);

        pointList8.add(col31, row31);
        pointList8.add(col32, row31);
        pointList8.add(col33, row31);
        pointList8.add(col31, row32);
        pointList8.add(col32, row32);
        pointList8.add(col33, row32);
        pointList8.add(col31, row33);
        pointList8.add(col32, row33);

        pointList9.add(col31, row31);
        pointList9.add(col32, row31);
        pointList9.add(col33, row31);
        pointList9.add(col31, row32);
        pointList9.add(col32, row32);
        pointList9.add(col33, row32);
        pointList9.add(col31, row33);
        pointList9.add(col32, row33);
        pointList9.add(col33, row33);

        // Ten cards alternate left then right down five rows.
        pointList10.add(new_col_1, new_row_1);
        pointList10.add(new_col_2, new_row_1);
        pointList10.add(new_col_1, new_row_2);
        pointList10.add(new_col_2, new_row_2);
        pointList10.add(new_col_1, new_row_3);
        pointList10.add(new_col_2, new_row_3);
        pointList10.add(new_col_1, new_row_4);
        pointList10.add(new_col_2, new_row_4);
        pointList10.add(new_col_1, new_row_5);
        pointList10.add(new_col_2, new_row_5);

        //double columns
        pointList11.add(200, row21);
        // Lists 11 and 12 first put six cards in a 3x2 grid at x 200, 500 and 800.
        pointList11.add(col32, row21);
        pointList11.add(800, row21);
        pointList11.add(200, row22);
        pointList11.add(col32, row22);
        pointList11.add(800, row22);
        // The remaining five points repeat the first-screen grid one page_gap to the right, for
        // example (1200, 380).
        pointList11.add(page_gap + 200, row21);
        pointList11.add(page_gap + col32, row21);
        pointList11.add(page_gap + 800, row21);
        pointList11.add(page_gap + 200, row22);
        pointList11.add(page_gap + col32, row22);

        // List 12 is list 11 plus the sixth second-screen point, (1800, 700).
        pointList12.add(200, row21);
        pointList12.add(col32, row21);
        pointList12.add(800, row21);
        pointList12.add(200, row22);
        pointList12.add(col32, row22);
        pointList12.add(800, row22);
        pointList12.add(page_gap + 200, row21);
        pointList12.add(page_gap + col32, row21);
        pointList12.add(page_gap + 800, row21);
        pointList12.add(page_gap + 200, row22);
        pointList12.add(page_gap + col32, row22);
        pointList12.add(page_gap + 800, row22);

        // Lists 13 to 15 fill a 3x3 grid at x 200, 500 and 800 on the first screen. They then put
        // 4, 5 or 6 points on the second screen's rows 330 and 540.
        pointList13.add(200, row31);
        pointList13.add(col32, row31);
        pointList13.add(800, row31);
        pointList13.add(200, row32);
        pointList13.add(col32, row32);
        pointList13.add(800, row32);
        pointList13.add(200, row33);
        pointList13.add(col32, row33);
        pointList13.add(800, row33);
        pointList13.add(page_gap + 200, row31);
        pointList13.add(page_gap + col32, row31);
        pointList13.add(page_gap + 800, row31);
        pointList13.add(page_gap + 200, row32);

        pointList14.add(200, row31);
        pointList14.add(col32, row31);
        pointList14.add(800, row31);
        pointList14.add(200, row32);
        pointList14.add(col32, row32);
        pointList14.add(800, row32);
        pointList14.add(200, row33);
        pointList14.add(col32, row33);
        pointList14.add(800, row33);
        pointList14.add(page_gap + 200, row31);
        pointList14.add(page_gap + col32, row31);
        pointList14.add(page_gap + 800, row31);
        pointList14.add(page_gap + 200, row32);
        pointList14.add(page_gap + col32, row32);

        pointList15.add(200, row31);
        pointList15.add(col32, row31);
        pointList15.add(800, row31);
        pointList15.add(200, row32);
        pointList15.add(col32, row32);
        pointList15.add(800, row32);
        pointList15.add(200, row33);
        pointList15.add(col32, row33);
        pointList15.add(800, row33);
        pointList15.add(page_gap + 200, row31);
        pointList15.add(page_gap + col32, row31);
        pointList15.add(page_gap + 800, row31);
        pointList15.add(page_gap + 200, row32);
        pointList15.add(page_gap + col32, row32);
        pointList15.add(page_gap + 800, row32);
    }
}
