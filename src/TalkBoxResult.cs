/******************************************************************************
 * 
 * 말풍선 class. 
 * 
 */

public class TalkBoxResult {
	
	private int seq, iconIdx;
	/// <summary>
	/// lineIdx is public and is read directly by Talkset1Generator when it positions a bubble.
	/// </summary>
	public int lineIdx;
	private int slideIdx;
	
	public TalkBoxResult():this(0,0,0,0) {
		
	}

	public TalkBoxResult(int seq, int iconIdx, int lineIdx, int slideIdx) {
		this.seq=seq;
		this.iconIdx=iconIdx;
		this.lineIdx=lineIdx;
		this.slideIdx=slideIdx;
	}
	
	public int getSeq() {
		return seq;
	}
	
	public int getIconIdx() {
		return iconIdx;
	}
	
	public int getLineIdx() {
		return lineIdx;
	}

	public int getSlideIdx() {
		return slideIdx;
	}
	
	/// <summary>
	/// Formats the result as icon/line/slide, for example "1/3/0".
	/// </summary>
	public string toLine() {
		return iconIdx+"/"+lineIdx+"/"+slideIdx;
	}
	
	public override string ToString(){
		return "TalkBoxResult [seq="+seq+", iconIdx="+iconIdx+", lineIdx="+lineIdx+", slideIdx="+slideIdx+ "]";
	}
	
	/// <summary>
	/// Even icon indexes sit on the left and odd ones on the right. The first distinct speaker (0)
	/// is therefore on the left, the second (1) on the right, and the third (2) on the left again.
	/// </summary>
	public bool isLeft() {
		return iconIdx%2==0;
	}
	
	public bool isRight() {
		return iconIdx%2==1;
	}
}
