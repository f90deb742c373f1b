/*
 * Builds the situation page for one word. When the word has situations, the page shows the
 * background and the first picture, and it is skipped once the word's test variable is "pass". If
 * the first situated learning has a movie, the page adds a next button, plus an auto-piled
 * playdone page that also holds a next button. Outside automation mode, the movie plays and a
 * replay button replays it, and both end on the playdone page. Without situations the page is
 * still written, but empty.
 */
using System;

public class SituationContentsGenerator : DataGenerator {
	
	
	private TagWriterOptions options;
	private BasicWord word;
	
	public SituationContentsGenerator(TagWriterOptions options, BasicWord word){
		this.options = options;
		this.word = word;
	}

	
	private String getPageid() {
		return "situation." + Conf1.entry2line(word.getEntry());
	}
	
	private String getPageid_playdone() {
		// The ".playdone" suffix passes through entry2line together with the entry, unlike in
		// getPageid.
		return "situation." + Conf1.entry2line(word.getEntry() + ".playdone");
	}
	
	///<inheritdoc/>
    public override string toGenInternal()
    {
        
        TagDorlebex tagDorlebex = new TagDorlebex("situation");
        TagPage tagPage = new TagPage(getPageid());
        TagPage tagPage2 = null;

        // A word with no situation still gets an empty page here, so the dorlebex is never empty.
        if(word.getSituationSize() > 0) {
	        tagPage.setAutoPassPage(Conf1.PAGEID_NEXT_SYMBOL, new Condition(
		        Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), ConditionSign.EQUALS, "pass")); 
	        
	        tagPage.add(new TagImage("images/learning_bg.png"));

	        if(word.getImageUrl_forService(0) != null) {
		        tagPage.add(new TagImage(word.getImageUrl_forService(0)).withDelay((int)(1000 * options.getShortRate())).withBorder(30).withPosition(new Position(500, 500 , 800 , 800, false)));
	        }
       	
           	if(word.situatedLearnings[0].hasMovieUrl()){
           		// In automation mode no movie or replay button is added, yet the playdone page is
           		// still written.
           		if(!options.IsAutomation()) {//시나리오 체크용으로 하지 않는다.
		            tagPage.add(new TagMovie(word.situatedLearnings[0].getMovieUrl_forService()).withMediaNextPage(getPageid_playdone()));
		            
		            TagImage pauseChangeTag = new TagImage("sys_images/replaybutton.png");
		            pauseChangeTag.withDelay((int)(1000 * options.getShortRate()));
		            pauseChangeTag.withClickMedia(word.situatedLearnings[0].getMovieUrl_forService()).withMediaNextPage(getPageid_playdone(), 0);
		            tagPage.add(pauseChangeTag);
	           }

               tagPage.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, (int)(500 * options.getShortRate())));

               tagPage2 = new TagPage(getPageid_playdone());
               tagPage2.setAutoPile(true);
				tagPage2.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, (int)(500 * options.getShortRate())));
            }
        }

        tagDorlebex.add(tagPage);
		if(tagPage2 != null) {
			tagDorlebex.add(tagPage2);
		}

		return new TagWriter(tagDorlebex).toGen();
    }
}
