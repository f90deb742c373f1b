/*
 * Builds a shadowing-practice script from a menu and returns the text produced by a TagWriter. For
 * each menu item it adds five kinds of page: a first page with the picture, title text and
 * recording buttons; a main start page that shows the sentence again; up to three listen/record
 * page pairs; a main end page; and a final page. getPageid names every page from the item index, a
 * LAST marker and a step name, so a page can link to pages that are built later.
 * makeListenAndSpeak chains each pair so every record page auto-advances to the next listen page,
 * and the last one to the end page. makeMiddleText builds the centred sentence block that all of
 * these pages reuse.
 */
using System.Collections.Generic;

public class Shadowing2Generator : DataGenerator
{
	public const int NOTICE_FONT_SIZE = 50;
	public static string ID_MAIN_LISTEN(int n) {
		return "main_listen_"+n;
	}
	/// <summary>
	/// Besides naming the n-th record page, this string is the element id of that page's prompt
	/// text and sound. The next listen page, or the end page after the last pair, deletes that id.
	/// </summary>
	public static string ID_MAIN_RECORD(int n) {
		return "main_record_"+n;
	}
	/// <summary>
	/// MIDDLE_X is used only for the text lines in makeMiddleText, while the sentence background
	/// there sits at x 500.
	/// </summary>
	public const int MIDDLE_X = 450;
	public const int NEXT_BUTTON_X = 880;
	public const int NEXT_BUTTON_Y = 880;
	public const int PREV_BUTTON_X = 120;
	public const int PREV_BUTTON_Y = 880;
	
	public const int SENTENCE_Y = 500;
	public const int SPEAK_Y = 500;

	
	private static readonly Layer LAYER_IMAGE=new Layer(1);
	private static readonly Layer LAYER_BACKGROUND=new Layer(3);
	private static readonly Layer LAYER_NOTICE=new Layer(4);
	private static readonly Layer LAYER_SENTENCE_BG=new Layer(5);
	private static readonly Layer LAYER_SENTENCE=new Layer(7);
	private static readonly Layer LAYER_BUTTONS=new Layer(9);
	
	private MenuTagWriterOptions options;
	private Menu menu;
	private List<MenuItem> menuItems;

	private const string ID_HEAD="shadowing2";
	private const string ID_FIRST="first";
	private const string ID_MAIN_START="main_start";
	private const string ID_MAIN_END="main_end";
	private const string ID_FINAL="final";
	private const string SID_SENTENCE ="sid_sentence";
	private const string SID_NOTICE ="sid_notice";
	private const string SID_IMAGE ="sid_image";
	private const string SID_AUDIO  = "sid_audio";
	private const string SID_SHADOW_NUM  = "sid_shadow_num";

	public Shadowing2Generator( MenuTagWriterOptions options, Menu menu) : base() {
		this.options=options;
		this.menu=menu;
		this.menuItems = menu.getMenuItems();
	}
	
	/// <summary>
	/// Wraps an index that is out of range: a negative seq becomes lastSeq, and anything above
	/// lastSeq becomes 0. For example seq 3 with lastSeq 2 and title "first" gives
	/// "shadowing2.0.first", while seq 2 gives "shadowing2.2.LAST.first". The callers in this file
	/// pass only in-range indexes (i, i+1 below the last item, i-1 above 0), so the wrap does not
	/// come into play here.
	/// </summary>
	private string getPageid(int seq, int lastSeq, string title) {
		if(seq<0) {
			seq = lastSeq;
		}else if(seq>lastSeq) {
			seq = 0;
		}
		return ID_HEAD+"."+seq+(seq==lastSeq?".LAST":"")+"."+title;
	}

	/// <summary>
	/// Returns null for a missing or empty item list. Otherwise each item adds its pages to one
	/// TagDorlebex in this order: first, main start, listen/record pairs, main end, final.
	/// </summary>
	public override string toGenInternal(){
		if(menuItems==null || menuItems.Count==0) {
			return null;
		}
		
		TagDorlebex dorlebex = new TagDorlebex(ID_HEAD);

		
		TagImage img = null;

		int cnt = menuItems.Count;
		int last_seq = cnt - 1;
			
		for(int i=0;i<cnt;i++) {
			MenuItem menuItem = menuItems[i];
			menuItem.Parsing();
			
			TagPage firstPage = new TagPage( getPageid(i, last_seq, ID_FIRST));
			TagPage mainStartPage = new TagPage( getPageid(i, last_seq, ID_MAIN_START));
			TagPage mainEndPage = new TagPage( getPageid(i, last_seq, ID_MAIN_END));
			TagPage finalPage = new TagPage( getPageid(i, last_seq, ID_FINAL));
			
			//화면 구성.
			//1. 첫번째 페이지.
			firstPage.addDelete(SID_NOTICE);
			// The first page queues deletion of the shared notice, image, sentence and audio ids.
			// The picture and title added just below reuse SID_IMAGE and SID_SENTENCE.
			firstPage.addDelete(SID_IMAGE);
			firstPage.addDelete(SID_SENTENCE);
			firstPage.addDelete(SID_AUDIO);
			
			img = new TagImage(menuItem.getImage()).withPosition(new Position(500,507)).withLayer(LAYER_IMAGE);
			img.setID(SID_IMAGE);
			firstPage.add(img);
			
			img = new TagImage("tongtrans/tongtrans_border.png").withLayer(LAYER_BACKGROUND);
			firstPage.add(img);

			
			firstPage.addAll(makeMiddleText(menuItem.getTitle(), SID_SENTENCE, LAYER_SENTENCE, 500, options));

			
			// These remember where the shadowing button was placed, so that each listen page can
			// draw its repeat-count sprite 40 below that button.
			int order_btn_x=0;
			int order_btn_y=0;

			{
				int btn_x = NEXT_BUTTON_X;
				// Buttons stack down the column at NEXT_BUTTON_X. Listen sits at y 130, shadowing
				// at 280 (the step is 120 plus the 30 gap), record start at 430, play at 550 and
				// save at 670 when saving is enabled.
				int btn_y = 130;
				int btn_inc_y = 120;
				
				int btn_gap = 30;
			
				//날짜파일.
				string nowStrDateFile = System.DateTime.Now.ToString("yyyy_MMdd");
				// Save names use the title passed through toEnglishOnlyFileName, then "-", the
				// current date as yyyy_MMdd, and ".mp3". Because the date is read from the clock,
				// the output changes from day to day. The all-items file adds the "ALL-" prefix
				// and uses the menu title instead of the item title.
				string savefile = DataGenerator.toEnglishOnlyFileName(menuItem.getTitle())+"-"+nowStrDateFile+".mp3";
				string saveFileAll = "ALL-"+DataGenerator.toEnglishOnlyFileName(menu.getTitle())+"-"+nowStrDateFile+".mp3";
				
				
				firstPage.add(new TagImage("tongtrans/recording4.spr,0").withPosition(new Position(btn_x, btn_y)).withLayer(LAYER_BUTTONS).withClickMedia(menuItem.getAudio())
							.withExtension(new Extension(ExtensionType.RECORD_LISTEN)));

				btn_y+=(btn_inc_y+btn_gap);
				// The shadowing button is the entry into this item's main start page, and from
				// there into the listen/record chain.
				firstPage.add(new TagImage("tongtrans/recording4.spr,4").withPosition(new Position(btn_x, btn_y)).withLayer(LAYER_BUTTONS).withClickPage(mainStartPage.getName())
							.withExtension(new Extension(ExtensionType.RECORD_SHADOWING)));
				order_btn_x = btn_x;
				order_btn_y = btn_y;

				btn_y+=(btn_inc_y+btn_gap);
				firstPage.add(new TagImage("tongtrans/recording4.spr,1").withPosition(new Position(btn_x, btn_y)).withLayer(LAYER_BUTTONS)
							.withExtension(new Extension(ExtensionType.RECORD_START)));

				btn_y+=(btn_inc_y);
				firstPage.add(new TagImage("tongtrans/recording4.spr,2").withPosition(new Position(btn_x, btn_y)).withLayer(LAYER_BUTTONS)
							.withExtension(new Extension(ExtensionType.RECORD_PLAY)));
				
				// The save button appears only when the options allow saving. On the last item,
				// with save-all enabled, its extension carries both the item file and the ALL
				// file; otherwise it carries only the item file.
				if(options.supportSave()) {
					btn_y+=(btn_inc_y);
					img = new TagImage("tongtrans/recording4.spr,3").withPosition(new Position(btn_x, btn_y)).withLayer(LAYER_BUTTONS)
									.withClickMedia("sys_audios/effect_click.mp3").withClickPage(new NextPage(finalPage.getName()));
								if(options.supportSaveAll() && i == last_seq) {
									img.setExtension( new Extension(ExtensionType.RECORD_SAVE, new string[]{savefile,saveFileAll}));
								}else{
									img.setExtension( new Extension(ExtensionType.RECORD_SAVE, new string[]{savefile}));
								}
					firstPage.add(img);
				}
				
				// The click target is set again just below. The last item points to
				// "$PAGEID_NEXT_SYMBOL$", and every other item points to the next item's first
				// page.
				img = new TagImage("tongtrans/nextbutton.png").withPosition(new Position(NEXT_BUTTON_X,NEXT_BUTTON_Y)).withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS)
									.withDelay(500).withClickPage(new NextPage(finalPage.getName()));
				if(i == last_seq ) {
					img.setClickPage("$PAGEID_NEXT_SYMBOL$");
				}else{
					img.setClickPage( getPageid(i+1,last_seq, ID_FIRST));
				}					
				firstPage.add(img);
				
				
				// Only items after the first get a previous button, and it points to the previous
				// item's first page.
				if(i>0) {
					img = new TagImage("tongtrans/prevbutton.png").withPosition(new Position(PREV_BUTTON_X,PREV_BUTTON_Y)).withClickMedia("sys_audios/effect_click.mp3").withLayer(LAYER_BUTTONS)
									.withDelay(500).withClickPage(new NextPage(finalPage.getName()));
					img.setClickPage( getPageid(i-1,last_seq, ID_FIRST));
					firstPage.add(img);
				}
			}

			//맨처음에만 세팅.
			if(i==0) {
				// SHADOWING_INIT is set only on the first page of item 0.
				firstPage.addSetvar("SHADOWING_INIT", "true");
			}
			
			dorlebex.add(firstPage);
			
			//2.모두 들어 보세요.
			mainStartPage.setAutoPile(true);
			// Removes the first page's "first" id and the old sentence, re-shows the title, and
			// after 200 auto-advances to listen page 1.
			mainStartPage.addDelete(ID_FIRST);
			mainStartPage.addDelete(SID_SENTENCE);
			mainStartPage.addDelete(SID_NOTICE);
			
			mainStartPage.addAll(makeMiddleText(menuItem.getTitle(), SID_SENTENCE, LAYER_SENTENCE, 500, options));

			mainStartPage.addAutoNextPage( getPageid(i, last_seq, ID_MAIN_LISTEN(1)),200);

			dorlebex.add(mainStartPage);
			
			// The repeat count is the configured maximum capped at 3. A setting of 5 gives 3
			// pairs, and a setting of 2 gives 2.
			int total_n = System.Math.Min(options.getMaxShadowingCnt(),3);
			for(int n=1;n<=total_n;n++) {
				// ID_MAIN_START is the id the first listen page deletes, and the end page is where
				// the last record page leads.
				dorlebex.addAll( makeListenAndSpeak( i, last_seq, n, total_n, menuItem, ID_MAIN_START, mainEndPage.getName() ,  order_btn_x, order_btn_y));
			}
			
			mainEndPage.setAutoPile(true);
			// The end page deletes the last record prompt and the repeat-count sprite, shows the
			// title, sets SHADOWING_DONE, and after 3000 moves on to the final page.
			mainEndPage.addDelete(ID_MAIN_RECORD(total_n));
			mainEndPage.addDelete(SID_NOTICE);
			mainEndPage.addDelete(SID_SENTENCE);
			mainEndPage.addDelete(SID_SHADOW_NUM);
			
			mainEndPage.addAll(makeMiddleText(menuItem.getTitle(), SID_SENTENCE, LAYER_SENTENCE, 500, options));
			mainEndPage.addSetvar("SHADOWING_DONE","true");
			mainEndPage.addAutoNextPage( finalPage.getName(),3000);
			
			dorlebex.add(mainEndPage);
			
			// The final page holds nothing except auto-pile. It is reached from the end page and
			// from the NextPage links of the save, next and previous buttons.
			finalPage.setAutoPile(true);
			
			dorlebex.add(finalPage);
		}
		
		
		// Pages from every item go through a single writer pass.
		TagWriter writer = new TagWriter(dorlebex);
		return writer.toGen();
	}
	
	/// <summary>
	/// Returns exactly two pages, listen and then record, for repetition n (1 to last_n) of item
	/// seq.
	/// </summary>
	private List<TagPage> makeListenAndSpeak(int seq, int last_seq, int n, int last_n, MenuItem menuItem
		,string first_deleting_id
		,string last_next_page, int shadowing_btn_x, int shadowing_btn_y){

		List<TagPage> tagpages = new List<TagPage>(2);
		TagPage listenPage = new TagPage(getPageid(seq,last_seq, ID_MAIN_LISTEN(n)));
		TagPage recordPage = new TagPage(getPageid(seq, last_seq, ID_MAIN_RECORD(n)));
		
		TagSound sound = null;
		TagImage img = null;
		
		listenPage.setAutoPile(true);
		//이전것.
		listenPage.addDelete((n==1)? first_deleting_id : ID_MAIN_RECORD(n-1));
		listenPage.addDelete(SID_NOTICE);
		listenPage.addDelete(SID_SENTENCE);
		listenPage.addDelete(SID_AUDIO);
		listenPage.addDelete(SID_SHADOW_NUM);
		
		//이전 버튼 숫자 옆에 내용.
		img = new TagImage("tongtrans/recording4.spr,"+(4+n)).withPosition(shadowing_btn_x,shadowing_btn_y+40).withLayer(LAYER_BUTTONS);
		img.setID(SID_SHADOW_NUM);
		listenPage.add(img);
	
		

		
		//sound.
		
		Delay delay = null;
		// With the LISTEN setting, an effect sound plays on the listen page and a 500 delay is
		// passed to makeMiddleSound. Otherwise the delay stays null. With SPEAK, the same effect
		// plays on the record page instead.
		if(options.getShadowingSound()==MenuTagWriterOptions.ShadowingSound.LISTEN) {
			sound = new TagSound("/sys_audios/effect_durururu.mp3");
			sound.setID(SID_AUDIO);
			listenPage.add(sound);
			delay = new Delay(500);
		}
		
		// makeMiddleSound receives the item audio, the SID_AUDIO id, the record page name and the
		// delay chosen above.
		listenPage.addAll(ConfMenu.makeMiddleSound( menuItem.getAudio(), SID_AUDIO, recordPage.getName(), delay, options));
		listenPage.addAll(makeMiddleText(menuItem.getTitle(), SID_SENTENCE, LAYER_SENTENCE, 500, options));
		
		tagpages.Add(listenPage);
		
		
		recordPage.setAutoPile(true);
		// Deletes by the listen step name passed through ID_MAIN_LISTEN(n), which is
		// "main_listen_n" and not the full page id.
		recordPage.addDelete(ID_MAIN_LISTEN(n));
		recordPage.addDelete(SID_NOTICE);
		recordPage.addDelete(SID_SENTENCE);
		recordPage.addDelete(SID_AUDIO);
		
		
		if(options.getShadowingSound()==MenuTagWriterOptions.ShadowingSound.SPEAK ) {
			sound = new TagSound("/sys_audios/effect_durururu.mp3");
			sound.setID(ID_MAIN_RECORD(n));
			recordPage.add(sound);
		}		

		// Shows a fixed Korean prompt asking the learner to repeat. It carries this pair's record
		// id, so it is deleted along with the sound.
		recordPage.addAll(makeMiddleText("따라서 말해보세요.", ID_MAIN_RECORD(n), LAYER_SENTENCE, 500, options));
		
		// The wait grows with sentence length: 1200 plus 100 per character. A 20-character title
		// waits 3200 before moving to the next listen page, or to the end page after the last
		// pair.
		int autonext_delay = 1200+menuItem.getTitle().Length*100; //문장 길이만큼만...
		if(n<last_n) {
			recordPage.addAutoNextPage(getPageid(seq,last_seq,ID_MAIN_LISTEN(n+1)),autonext_delay);
		}else{
			recordPage.addAutoNextPage(last_next_page,autonext_delay);
		}
		tagpages.Add(recordPage);
		
		return tagpages;
	}
	
	/// <summary>
	/// Puts the background at (500, yy) and the text at MIDDLE_X. The text is split by
	/// StringCutter.cutInHalfIfLong at 45. One piece draws the whole text on one line. Two or more
	/// pieces draw only the first two, at yy-40 and yy+40. A null result leaves just the
	/// background. Every element gets the same ID when one is given, which is how later pages
	/// delete the whole block by one id.
	/// </summary>
	public static List<Tag> makeMiddleText(string text, string ID, Layer layer, int yy, MenuTagWriterOptions options) {
		
		List<Tag> array = new List<Tag>();
		TagImage img = new TagImage("tongtrans/tongtrans_sentencebg_center.png");
		img.withLayer(layer);		
		img.setPosition(new Position(500,yy));
		if(ID!=null) img.setID(ID);
		array.Add(img);
		
		List<string> texts = StringCutter.cutInHalfIfLong(text, 45);
		
		if(texts!=null) {
			if(texts.Count==1) {
				TagText txt = new TagText(text).withPosition(MIDDLE_X, yy).withAlign(Libs.Halign.CENTER).withFont(70, "#FFFFFF" , "#FFFF00");
				txt.withLayer(layer);
				if(ID!=null) txt.setID(ID);
				array.Add(txt);
			}else if(texts.Count>=2) {
				TagText txt1 = new TagText(texts[0]).withPosition(MIDDLE_X, yy-40).withAlign(Libs.Halign.CENTER).withFont(70, "#FFFFFF" , "#FFFF00");
				txt1.withLayer(layer);
				if(ID!=null) txt1.setID(ID);
				array.Add(txt1);
				
				TagText txt2 = new TagText(texts[1]).withPosition(MIDDLE_X, yy+40).withAlign(Libs.Halign.CENTER).withFont(70, "#FFFFFF" , "#FFFF00");
				txt2.withLayer(layer);
				if(ID!=null) txt2.setID(ID);
				array.Add(txt2);
				
			}
		}
		
		return array;
	}
	
	
}
