/// <summary>
/// 전체 프리체크에서 화면에 보여주는 단어들의 위치를 지정하기 위해 사용 
/// </summary>
public class PrecheckPointListGroup : PointListGroup {

	/// <summary>
	/// These ids match the pointListid values that PrecheckContentsGenerator picks: "1" for up to 5
	/// words, "2" for 6 to 10, and "3" for more.
	/// </summary>
	public const string POINTLIST_1_COLUMN = "1";
	public const string POINTLIST_2_COLUMN = "2";
	public const string POINTLIST_3_COLUMN = "3";
	
	private readonly static PointList pointList1 = new PointList(POINTLIST_1_COLUMN, 1); //1줄 
	private readonly static PointList pointList2 = new PointList(POINTLIST_2_COLUMN, 1); //2줄
	private readonly static PointList pointList3 = new PointList(POINTLIST_3_COLUMN, 1); //3줄
	
	public PrecheckPointListGroup(){
		add(pointList1);
		add(pointList2);
		add(pointList3);
		
		// Rows step by 140 from y 200 to y 760, five per column.
		pointList1.add(500, 200);
		pointList1.add(500, 340);
		pointList1.add(500, 480);
		pointList1.add(500, 620);
		pointList1.add(500, 760);
		
		
		// Columns are filled one after another, so index 5 starts the right column at (700, 200).
		pointList2.add(300, 200);
		pointList2.add(300, 340);
		pointList2.add(300, 480);
		pointList2.add(300, 620);
		pointList2.add(300, 760);
		pointList2.add(700, 200);
		pointList2.add(700, 340);
		pointList2.add(700, 480);
		pointList2.add(700, 620);
		pointList2.add(700, 760);
		
		// Index i sits in column i / 5 and row i % 5. For example, index 7 is (500, 480).
		pointList3.add(180, 200);
		pointList3.add(180, 340);
		pointList3.add(180, 480);
		pointList3.add(180, 620);
		pointList3.add(180, 760);
		pointList3.add(500, 200);
		pointList3.add(500, 340);
		pointList3.add(500, 480);
		pointList3.add(500, 620);
		pointList3.add(500, 760);
		pointList3.add(820, 200);
		pointList3.add(820, 340);
		pointList3.add(820, 480);
		pointList3.add(820, 620);
		pointList3.add(820, 760);
		
	}
}
