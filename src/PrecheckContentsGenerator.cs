using System;
using System.Collections.Generic;

public class PrecheckContentsGenerator : DataGenerator {

    private TagWriterOptions options;
    private List<BasicWord> words;
    
    public PrecheckContentsGenerator(TagWriterOptions options, List<BasicWord> words){
        this.options = options;
        this.words = words;
    }
    
    private readonly PointListGroup pointListGroup = new PrecheckPointListGroup();

    ///<inheritdoc/>
    public override string toGenInternal(){
        TagDorlebex tagDorlebex = new TagDorlebex("precheck_contents");
        
        // The dorlebex is built before this check, but an empty or null list still returns null and
        // no page is made.
        if(words == null || words.Count <= 0){
        	return null;
        }

        TagPage tagPage = new TagPage("precheck_contents");

        TagImage tagImage1 = new TagImage("images/learning_bg.png");
        tagPage.add(tagImage1);
		tagPage.addAll(Conf1.getLogoAndBar("Precheck List"));
		tagPage.addAll(Conf1.getTopBar(options.isKorean() ? "아는 단어를 모두 선택하세요" : "知っている単語をすべて選択してください", 800));

        // The layout grows with the word count: up to 5 words use one column, 6 to 10 use two, and
        // more than 10 use three. The point lists hold 5, 10 and 15 slots.
        String pointListid = "1";
        if(words.Count > 5 && words.Count <= 10){
            pointListid = "2";
        }else if(words.Count > 10){
            pointListid = "3";
        }

        for(int i = 0 ; i < words.Count ; i++){
            BasicWord word = words[i];
            TagImage tagImage = new TagImage("sys_images/precheck_card.png|sys_images/precheck_card_selected.png");
            // Clicking a card sets the word's test variable to "select". The precheck quiz only
            // shows words whose variable equals "select".
            tagImage.addClickSetvar(Conf1.getEntryTestPassVar(word.getEntry(), word.getEntryidx().Value), "select"); //ex> 카드를 고른다. onecut_pass, pass,   onecutselect,select
            tagImage.addClickMedia("sys_audios/effect_typing.mp3");
			tagImage.setSelected(word.precheck_selected == true); //테스트 결과를 보여줄 때 이미 선택된 것이 있을 수 있다.
        	tagImage.setLabel(word.getEntry());
	    	tagImage.setFont(60, "#FFFF00");//precheck는 단어 길이가 5글자가 넘는 것이 많으니까 글자 크기를 조금 줄여준다.
            // Index i must stay within the chosen list's slot count, so more than 15 words goes
            // past the three-column layout.
            UnityEngine.Vector2 point = pointListGroup.getPoint(pointListid, i);         
	    	tagImage.setPosition(new Position((int)point.x, (int)point.y));
	    	tagPage.add(tagImage);
        }
		tagPage.addAll(Conf1.getNextButton(options, Conf1.PAGEID_NEXT_SYMBOL, 0));

        tagDorlebex.add(tagPage);
        return new TagWriter(tagDorlebex).toGen();
    }
}
