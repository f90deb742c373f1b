/*
 * Builds a conversation-style script from a menu. Items of subtype TITLEBAR open a chapter with a
 * title page, and every other item becomes a sentence page plus a sound page, drawn as speech
 * bubbles placed by a TalkBox. chapteridx, pageidx, talkBox and lastTitleBar_seq live across
 * calls, so toGenInternal feeds getTitleBarPages and getSpeakingPages the items in order, and each
 * title resets the page counter and clears the TalkBox. A page id joins chapter, page index and
 * sub id, which lets a page link ahead to pages that are not built yet. After all items, a closing
 * page offers retry and finish buttons.
 */
using System.Collections.Generic;

public class Talkset1Generator : DataGenerator
{
	public const int NEXT_BUTTON_X = 900;
	public const int NEXT_BUTTON_Y = 920;
	public const int PREV_BUTTON_X = 100;	
	public const int PREV_BUTTON_Y = 920;
	
	public const int MAX_LINE_CNT = 8;
	
	public const int LEFT_ICON_X = 200;
	public const int RIGHT_ICON_X = 800;
	
	public const int ICON_SENTENCE_XGAP = 50;
	
	public const int FONTSIZE_TEXT = 60;
	
	public const string COLOR_LEFT = "#000000";
	public const string COLOR_LEFT_STRONG = "red";
	public const string COLOR_RIGHT = "#303030";
	public const string COLOR_RIGHT_STRONG = "red";
	
	/// <summary>
	/// pageidx counts pages within the current chapter. Page 0 is the title page, and each speaking
	/// item moves it up by one.
	/// </summary>
	private int pageidx = 0;
		
	private static readonly Layer LAYER_MAIN_BACKGROUND=new Layer(1);
	private static readonly Layer LAYER_BACKGROUND=new Layer(3);
	private static readonly Layer LAYER_ICON=new Layer(7);
	private static readonly Layer LAYER_SENTENCE=new Layer(5);
	private static readonly Layer LAYER_BUTTONS=new Layer(9);
	
	private const string ID_HEAD="talkset1";
	private const string MAINBG_ID="mainbg";
	
	private const string SUBID_TITLEBAR = "titlebar";
	private const string SUBID_SENTENCE = "sentence";
	private const string SUBID_SOUND = "sound";
	
	private const string SID_TITLEBAR = "titlebar";
	
	private MenuTagWriterOptions options;
	private Menu menu;
	
	
	private static int getSentenceY(int line_idx) {
		return PREV_BUTTON_X+(PREV_BUTTON_X)*line_idx;
	}
	private static int getSentenceBgY(int line_idx) {
		return getSentenceY(line_idx)-(PREV_BUTTON_X-20);
	}
	
	private static int getIconY(int line_idx) {
		return getSentenceY(line_idx)-(PREV_BUTTON_X-20);
	}
	
	/// <summary>
	/// This is the id shared by every bubble element on one slide, for example "slide1". A later
	/// entry that opens the next slide deletes it.
	/// </summary>
	private static string SID_SLIDE(int slideidx){
		return "slide"+slideidx;
	}
	
	/// <summary>
	/// The TalkBox allows 8 lines per slide with one blank line between entries.
	/// </summary>
	private TalkBox talkBox = new TalkBox(MAX_LINE_CNT,1);
	
	public Talkset1Generator(MenuTagWriterOptions options, Menu menu) : base() {
		this.options=options;
		this.menu=menu;
	}
	
	/// <summary>
	/// Holds the 1-based seq of the last TITLEBAR item, or null if there is none. Only title items
	/// before it get a next button.
	/// </summary>
	private int? lastTitleBar_seq = null;
	
	/// <summary>
	/// chapteridx starts at -1 so the first title item opens chapter 0.
	/// </summary>
	private int chapteridx = -1;
	
	/// <summary>
	/// Builds ids such as ("sentence", 0, 2), which gives "talkset1.ch0.2.sentence".
	/// </summary>
	private static string getPageid(string subid, int chapteridx ,int pageidx) {
		return ID_HEAD+".ch"+chapteridx+"."+pageidx+"."+subid;
	}
	
	
	public override string toGenInternal(){
		if(this.menu==null || this.menu.getMenuItems()==null || this.menu.getMenuItems().Count==0) {
			return null;
		}
		
		TagDorlebex dorlebex = new TagDorlebex(ID_HEAD);
			
		int cnt = this.menu.getMenuItems().Count;
		
		List<TagPage> forAdd = null;
		
		// A backward scan finds the last TITLEBAR item before any pages are built, so the title
		// pages know whether a later chapter exists.
		for(int i=cnt;i>=1;i--) {
			MenuItem menuItem = this.menu.getMenuItems()[i-1];
			if(SubType.TITLEBAR.equals(menuItem.getSubtype())) {
				lastTitleBar_seq = i;
				break;
			}
		}
			
		// Items are processed in order using 1-based seq. SPEAKING items pass isSpeaking true, and
		// items of any other non-title subtype pass false.
		for(int i=1;i<=cnt;i++) {
			MenuItem menuItem = this.menu.getMenuItems()[i-1];
			if(SubType.TITLEBAR.equals(menuItem.getSubtype())) {
				forAdd = getTitleBarPages(i,cnt, menuItem ,options );
			} else if(SubType.SPEAKING.equals(menuItem.getSubtype())) {
				forAdd = getSpeakingPages(i,cnt, menuItem , true , options );
			} else {
				forAdd = getSpeakingPages(i,cnt, menuItem , false, options );
			}
			dorlebex.addAll(forAdd);
		}
					
		//마지막 페이지.
		TagPage lastPage =new TagPage( getPageid(SUBID_TITLEBAR,this.chapteridx+1,0));
		// The closing page takes the id of chapter chapteridx+1's title page, which is where the
		// last item's pages lead. Retry returns to the last chapter's title, and finish goes to
		// "$PAGEID_NEXT_SYMBOL$".
		lastPage.setAutoPile(true);
		
		
		TagImage imgBtn = new TagImage("tongtrans/retrybutton.png").withPosition(new Position(500,920))
							.withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS).withDelay(500*options.getShortRate()).withClickPage(getPageid(SUBID_TITLEBAR,this.chapteridx,0));
		lastPage.add(imgBtn);
		
		imgBtn = new TagImage("tongtrans/finishbutton.png").withPosition(new Position(NEXT_BUTTON_X,920))
							.withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS).withDelay(500*options.getShortRate()).withClickPage("$PAGEID_NEXT_SYMBOL$");
		lastPage.add(imgBtn);
		
		dorlebex.add(lastPage);
		
		TagWriter writer = new TagWriter(dorlebex);
		return writer.toGen();
	}
	
	
	public List<TagPage> getTitleBarPages(int seq,int lastSeq, MenuItem menuItem, MenuTagWriterOptions options) {
		/*
		 * titlebar
		 * sentence
		 */
		List<TagPage> tagpages = new List<TagPage>();
		// From the second chapter on, this first emits a page carrying the id that the previous
		// chapter's last sound page advances to (sentence page pageidx+1). For example, after
		// three speaking items it is "talkset1.ch0.4.sentence". That page holds only a retry
		// button back to that chapter's title.
		chapteridx++;
		if(chapteridx>0) {
			TagPage lastPage =new TagPage( getPageid(SUBID_SENTENCE, chapteridx-1,pageidx+1));
			lastPage.setAutoPile(true);
			
			
			TagImage imgBtn = new TagImage("tongtrans/retrybutton.png").withPosition(new Position(500,920))
								.withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS).withDelay(500*options.getShortRate()).withClickPage(getPageid(SUBID_TITLEBAR,chapteridx-1,0));
			lastPage.add(imgBtn);
						
			tagpages.Add(lastPage);
		
		}
		
		pageidx=0;
		talkBox.clean();
		TagPage pageTitleBar =new TagPage( getPageid(SUBID_TITLEBAR, chapteridx,pageidx));
		// This reads the first background item, so the menu needs at least one.
		TagImage img = new TagImage(this.menu.getBgItems()[0].getImage() );
		img.setLayer(LAYER_MAIN_BACKGROUND);
		img.setID(MAINBG_ID);
		pageTitleBar.add(img);

		img = new TagImage(menuItem.getImage());
		img.setLayer(LAYER_BACKGROUND);
		pageTitleBar.add(img);
		
		// The id "titlebar" is what the chapter's first sentence page deletes.
		img = new TagImage("sys_images/black_50t.png").withPosition(new Position(500,500,1000,160,true));
		img.setLabel(menuItem.getTitle());
		img.setLayer(LAYER_SENTENCE);
		img.setID(SUBID_TITLEBAR); //지울 Id로 지정됨.
		pageTitleBar.add(img);
		
		// Page 1 of the chapter comes next. When the chapter has audio and sound is on, it follows
		// the audio's stop; otherwise it follows a wait of 2200 times the short rate.
		string pageid2 = getPageid(SUBID_SENTENCE,chapteridx, 1);					
		if(menuItem.hasAudio() && !options.isNoSound()) {
			pageTitleBar.add( new TagSound(menuItem.getAudio() ).withStopNextPage( pageid2 ));
		}else {
			pageTitleBar.add(new TagAutoNextPage( pageid2 ,(int)(2200*options.getShortRate())));
		}


		if(lastTitleBar_seq!=null  && seq < lastTitleBar_seq) {
			//다음 버튼.
			img = new TagImage("tongtrans/nextbutton.png").withPosition(new Position(NEXT_BUTTON_X,920))
								.withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS).withDelay(500*options.getShortRate()).withClickPage(new NextPage(getPageid(SUBID_TITLEBAR, chapteridx+1, 0)));
			pageTitleBar.add(img);
		}
		
		// Title items from the second item on get a previous button, and it points to the title of
		// chapter chapteridx-1.
		if(seq>1) {
			//이전 버튼.
			img = new TagImage("tongtrans/prevbutton.png").withPosition(new Position(PREV_BUTTON_X,920))
								.withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS).withDelay(500*options.getShortRate()).withClickPage(new NextPage(getPageid(SUBID_TITLEBAR, chapteridx-1, 0)));
			pageTitleBar.add(img);
		}
		
		tagpages.Add(pageTitleBar);
		
		return tagpages;
	}
	
	/// <summary>
	/// Each item yields a sentence page and a sound page that share the pageidx incremented here.
	/// </summary>
	public List<TagPage> getSpeakingPages(int seq, int lastSeq, MenuItem menuItem, bool isSpeaking, MenuTagWriterOptions options) {
		
		List<TagPage> tagpages = new List<TagPage>();
		
		//sentence
		//sound
		pageidx++;		
		
		TagPage pageSentence = new TagPage( getPageid(SUBID_SENTENCE, chapteridx, pageidx));
		if(pageidx>0) {
			pageSentence.setAutoPile(true);
		}
		// Only the chapter's first item page removes the title bar.
		if(pageidx==1) {
			pageSentence.addDelete("titlebar");			
		}
		
		string pageid_next  = getPageid( SUBID_SENTENCE, chapteridx, pageidx+1);
		
		// The menu's last item leads to the title id of the next chapter, which is the closing
		// page built in toGenInternal.
		if(seq==lastSeq) {
			pageid_next = getPageid(SUBID_TITLEBAR, chapteridx+1, 0);
		}
		
		TalkBoxResult talkBoxResult = null;
		// The title is split into bubble lines by StringCutter.splits at 45. If there are no
		// pieces, the TalkBox is not touched and the sentence page jumps straight to the next page
		// id.
		List<string> forAdd = StringCutter.splits(menuItem.getTitle(),45);
		if(forAdd!=null && forAdd.Count>0) {
			talkBoxResult = talkBox.add(seq,menuItem.getImage(), forAdd);
			
			if(talkBoxResult.getLineIdx()==0 && talkBoxResult.getSlideIdx()>0) {
				pageSentence.addDelete(SID_SLIDE(talkBoxResult.getSlideIdx()-1));
			}
			
			
			// Non-speaking items show their bubble on the sentence page. Speaking items show it
			// only on the sound page, after the effect.
			if(!isSpeaking) {
				addSentences( pageSentence, menuItem, forAdd, talkBoxResult);
			}

			
			// With audio and sound on, a tok effect plays. A speaking item then plays a second
			// effect whose stop leads to the sound page, while other items go there at once.
			// Without audio the page waits 2200 times the short rate, which is 2200 at a rate of
			// 1.
			if(menuItem.hasAudio() && !options.isNoSound()) {
				pageSentence.add( new TagSound("sys_audios/effect_tok.mp3"));
				
				if(isSpeaking) {
					pageSentence.add( new TagSound("sys_audios/effect_dandan.mp3").withStopNextPage( getPageid(SUBID_SOUND, chapteridx, pageidx),500));
				} else {
					pageSentence.add( new TagAutoNextPage( getPageid(SUBID_SOUND, chapteridx, pageidx),0));
				}
				
			}else{
				pageSentence.add(new TagAutoNextPage( getPageid(SUBID_SOUND, chapteridx, pageidx) ,(int)(2200*options.getShortRate())));
			}
		} else {
			pageSentence.add( new TagAutoNextPage(pageid_next));
		}
		
		tagpages.Add(pageSentence);
		

		//sound
		TagPage pageSound =new TagPage( getPageid( SUBID_SOUND, chapteridx, pageidx));
		pageSound.setAutoPile(true);
		
		
		if(isSpeaking && talkBoxResult!=null) {
			addSentences(pageSound, menuItem, forAdd, talkBoxResult);
		}
		
		if(menuItem.hasAudio() && !options.isNoSound()) {
			// The item audio starts after 500 times the short rate, and its stop leads to the next
			// page id.
			pageSound.add( new TagSound(menuItem.getAudio()).withDelay((int)(500*options.getShortRate())).withStopNextPage( pageid_next ));
		}else{
			pageSound.add(new TagAutoNextPage( pageid_next ,(int)(2200*options.getShortRate())));
		}
		
		tagpages.Add(pageSound);
		

		return tagpages;
	}
	
	/// <summary>
	/// The icon and bubble sit at x 200 for left speakers and x 800 for right, and the text starts
	/// at x 250 or 750, one line per piece. An entry at lineIdx 3 with two pieces puts the icon and
	/// bubble at y 320 and the text at 400 and 500. Every element carries the slide id.
	/// </summary>
	private void addSentences(TagPage tagPage, MenuItem menuItem, List<string> sentences, TalkBoxResult talkBoxResult) {
		
		TagImage img = new TagImage(menuItem.getImage()).withPosition(talkBoxResult.isLeft()?LEFT_ICON_X:RIGHT_ICON_X, getIconY(talkBoxResult.lineIdx))
							.withAlign(talkBoxResult.isLeft()?Libs.Halign.RIGHT:Libs.Halign.LEFT,Libs.Valign.TOP);
		img.setID(SID_SLIDE(talkBoxResult.getSlideIdx()));
		img.setLayer(LAYER_ICON);
		tagPage.add(img);

		img = new TagImage(getSentenceBg( sentences, talkBoxResult)).withPosition(talkBoxResult.isLeft()?LEFT_ICON_X:RIGHT_ICON_X, getSentenceBgY(talkBoxResult.lineIdx))
							.withAlign(talkBoxResult.isLeft()?Libs.Halign.LEFT:Libs.Halign.RIGHT,Libs.Valign.TOP);
		img.setID(SID_SLIDE(talkBoxResult.getSlideIdx()));
		img.setLayer(LAYER_SENTENCE);
		tagPage.add(img);
		
		for(int i=0;i<sentences.Count;i++) {
			string sentence = sentences[i];
			TagText txt = null;
			if( talkBoxResult.isLeft() ) {
				txt = new TagText(sentence).withPosition(250, getSentenceY(talkBoxResult.lineIdx+i) ).withAlign(Libs.Halign.LEFT).withFont(FONTSIZE_TEXT,COLOR_LEFT,COLOR_LEFT_STRONG);
			}else{
				txt = new TagText(sentence).withPosition(750, getSentenceY(talkBoxResult.lineIdx+i) ).withAlign(Libs.Halign.RIGHT).withFont(FONTSIZE_TEXT,COLOR_RIGHT,COLOR_RIGHT_STRONG);
			}
			txt.setID(SID_SLIDE(talkBoxResult.getSlideIdx()) );
			txt.setLayer(LAYER_SENTENCE);
			tagPage.add(txt);
		}

	}
	
	/// <summary>
	/// For one line, v is the length times 100 divided by 45 in integer division. Under 30 gives
	/// size 1, under 45 size 2, under 70 size 3, and anything else size 4. A 20-character left line
	/// gives v 44 and "talkset/talk12L.png". Two lines use talk24 and three or more use talk34.
	/// </summary>
	public string getSentenceBg(List<string> sentences, TalkBoxResult talkBoxResult) {
		string path = null;
		if(sentences.Count==1) {
			int v = sentences[0].Length*PREV_BUTTON_X/45;
			string type = null;
			if(v<30) {
				type="1";
			}else if(v<45) {
				type="2";
			}else if(v<70) {
				type="3";
			}else{
				type="4";
			}
			
			if(talkBoxResult.isLeft()) {
				path="talkset/talk1"+type+"L.png";
			}else{
				path="talkset/talk1"+type+"R.png";
			}
		}else if(sentences.Count==2) {
			if(talkBoxResult.isLeft()) {
				path="talkset/talk24L.png";
			}else{
				path="talkset/talk24R.png";
			}
		}else {
			if(talkBoxResult.isLeft()) {
				path="talkset/talk34L.png";
			}else{
				path="talkset/talk34R.png";
			}
		}
		
		return path;
	}

}
