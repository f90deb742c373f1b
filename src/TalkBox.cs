/******************************************************************************
 * 
 * 말풍선 class. 
 * 
 */


using System.Collections.Generic;

public class TalkBox {
	private int maxLineCnt;
	private int linegap;
	private List<TalkBoxResult> resultList = new List<TalkBoxResult>();
	private int line_idx=0;
	private int slide_idx = 0;
	private TalkIconBox talkIconBox = new TalkIconBox();
	
	public TalkBox(int maxLineCnt, int linegap) {
		this.maxLineCnt = maxLineCnt;
		this.linegap = linegap;
	}
	
	/// <summary>
	/// Resets the line cursor, the slide counter and the icon list, but keeps resultList, so
	/// findSeqList still sees entries recorded before the reset.
	/// </summary>
	public void clean() {
		this.line_idx = 0;
		this.slide_idx = 0;
		this.talkIconBox.clean();
	}
	
	public TalkBoxResult add(int seq,string icon,List<string> sentences) {
		int iconIdx = talkIconBox.add(icon);
		int line_idx = this.line_idx;
		int slide_idx = this.slide_idx;
		
		if(line_idx+sentences.Count<=maxLineCnt) {
			this.line_idx=line_idx+sentences.Count;
		} else {
			line_idx=0;			
			slide_idx++;
			this.line_idx=line_idx+sentences.Count;			
			this.slide_idx=slide_idx;
		}
		this.line_idx+=linegap;
		
		TalkBoxResult talkBoxResult = new TalkBoxResult(seq,iconIdx, line_idx,slide_idx);
		resultList.Add(talkBoxResult);
		return talkBoxResult;
		
	}
	
	/// <summary>
	/// Returns the seq of every recorded entry on the given slide, in the order they were added.
	/// </summary>
	public List<int> findSeqList(int slide_idx) {
		
		List<int> seqList = new List<int>(maxLineCnt);
		foreach( TalkBoxResult item in resultList) {
			if(item.getSlideIdx()==slide_idx) {
				seqList.Add(item.getSeq());
			}
		}
		
		return seqList;
	}
}
