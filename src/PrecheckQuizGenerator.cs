using System;
using System.Collections.Generic;

public class PrecheckQuizGenerator : DataGenerator {
    
    private TagWriterOptions options;
	private BasicWord word;
    private const int WRONG_CNT = 3;
	
	private String entry; 
	private int? entryidx;
    
    /// <summary>
    /// answerXY is set by initQuizItems, and the page builders read it
    /// without a check.
    /// </summary>
    private QuizItem answerXY = null;
    private QuizItem[] wrongXY = new QuizItem[3];
    
    private int nextPositionIdx = -1;

	///<param name="options"></param>
	///<param name="word">데이터를 가지고 있는 객체</param>
    public PrecheckQuizGenerator(TagWriterOptions options, BasicWord word){
        this.options = options;
        this.word = word;

		entry = word?.getEntry();
		entryidx = word?.getEntryidx();
    }

	private String getPageid() {
		return "prechecktest." + Conf1.entry2line(entry); 
	}

    private String getPageidIncorrect(int nextidx) {
    	return "prechecktest." + Conf1.entry2line(entry) + ".incorrect." + nextidx; 
    }
    
    private String getPageidIncorrect2(int nextidx) {
    	return "prechecktest." + Conf1.entry2line(entry) + ".incorrect2." + nextidx; 
    }
	
    private String getPageidCorrect() {
    	return "prechecktest." + Conf1.entry2line(entry) + ".correct"; 
    }
    
    private String getClickableVar() {
    	return "var.prechecktest.clickable";
	}
    
    public void initQuizItems(){//데이터를 이용하여 정답의 위치, 오답들의 위치를 계산해 낸다.
        // The answer's slot is picked at random among the first three places, from 0 to 2.
        int answerPositionIdxOfSampleCnt = UnityEngine.Random.Range(0, WRONG_CNT);
		
		bool setted = false;
        int wrongCnt = word.getWrongCnt(true);
        wrongXY = new QuizItem[Math.Min(wrongCnt, WRONG_CNT)];
        if(wrongCnt > 0){
            for(int i = 0 ; i < wrongCnt && i < WRONG_CNT ; i++){
            	if(!setted){
            	    // The answer takes its slot before wrong item i when the random index has been
            	    // reached, or on the last wrong item at the latest. So it always gets placed
            	    // before the loop ends.
            	    if(answerPositionIdxOfSampleCnt <= i || i == wrongCnt - 1){
						// nextPositionIdx starts at -1 and is post-incremented, so the first item
						// gets idx -1, which falls through to the bottom-right slot. Later items
						// get 0, 1, 2.
						answerXY = getQuizItem(nextPositionIdx++, word.getShortmeaning());//위치는 정해진 순서대로 한다.
						setted = true;
            	    }               
            	}
                // Up to three wrong meanings are used. wrongXY is sized to the number used, so
                // the page builders only read filled entries.
                wrongXY[i] = getQuizItem(nextPositionIdx++, word.getWrong(i, true));//위치는 정해진 순서대로 한다.
            }
        }
        if(!setted){
            answerXY = getQuizItem(nextPositionIdx++, word.getShortmeaning());
        }
    }
	
	///<inheritdoc/>
    public override string toGenInternal(){
    	// This must run first, because every page below reads answerXY and wrongXY.
    	initQuizItems();
        TagDorlebex tagDorlebex = new TagDorlebex("precheckquiz_gen");
		TagPage questionTagPage = getQuestionGen();
        TagPage correctTagPage = getCorrectGen();
        List<TagPage> incorrectTagPageList = getIncorrectGenList();
        
        tagDorlebex.add(questionTagPage);
        tagDorlebex.add(correctTagPage);
        tagDorlebex.addAll(incorrectTagPageList);
        
        return new TagWriter(tagDorlebex).toGen();
    }
    
    private TagPage getQuestionGen(){
        //문제 화면을 출력한다.
        TagPage tagPage = new TagPage(getPageid());
		// Words the learner did not select in the precheck are skipped, since their variable is
		// not "select".
		tagPage.setAutoPassPage(Conf1.PAGEID_NEXT_SYMBOL, new Condition(
		        Conf1.getEntryTestPassVar(entry, entryidx.Value), ConditionSign.NOT_EQUALS, "select")); //ex. var.test.00001.pass != 'select'
		//상단바를 출력한다.
        tagPage.addAll(Conf1.getLogoAndBar("Precheck Test"));
        
        TagImage tagImage = new TagImage("images/learning_bg.png");
        tagPage.add(tagImage);

		//테스트중 클릭이 가능함을 나타내는 변수를 설정한다.
        tagPage.addSetvar(getClickableVar(), "true");
        
        //정답과 오답 버튼을 출력한다.
        TagSound tagSound = new TagSound();
		for(int i=0 ; i < word.getPronunciationSize() ; i++){
		    tagSound.addUrl(word.pronunciations[i].getProUrl_forService());
		}
        tagPage.add(tagSound);
        tagPage.add(new TagText(entry).withPosition(500, 300).withFont(100, "#FFFF00"));
        
        TagImage answerImageTag = new TagImage();
        //지정된 클릭 동작들을 실행하고 상태를 변경한다.
        //1. 카드의 그림을 집단에서 가져온 어떤 그림으로 바꾼다. (결과 물체로 변신)
        //2. 정답 여부에 따라서 맞은 경우는 박수소리, 틀린 경우는 앙~ 하는 소리를 낸다.
        //3. 퀴즈를 끝낸후 다시 클릭이 되지 않도록 클릭가능 여부를 false로 바꾼다. > var.nextbody8.clickable
        //4. 새로운 문제를 계속내는 모드가 아닌가? 새로나오는 문제를 풀기로 되어있으면 pass 아니면 notpass  var.nextbody8.pass
        answerImageTag.addImagePath("sys_images/quiz_item.png");
        answerImageTag.addImagePath("sys_images/quiz_correct.png");
		answerImageTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
        answerImageTag.addClickMedia("sys_audios/effect_correct.mp3");
        answerImageTag.addClickSetvar(getClickableVar(), "false");
        answerImageTag.addEffect(EffectType.QUIZ_ITEM);
        answerImageTag.setLabel(answerXY.getLabel());
		answerImageTag.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
        answerImageTag.setPosition(new Position(answerXY.getX(), answerXY.getY()));

		// A correct click leads to the correct page. Each wrong card i leads to its own incorrect
		// page i.
		answerImageTag.setClickPage(new NextPage(getPageidCorrect()));

        tagPage.add(answerImageTag);

        for(int i = 0 ; i < this.wrongXY.Length ; i++){
            TagImage wrongImageTag = new TagImage("sys_images/quiz_item.png");
            //지정된 클릭 동작들을 실행하고 상태를 변경한다.
            //1. 카드의 그림을 집단에서 가져온 어떤 그림으로 바꾼다. (결과 물체로 변신)
            //2. 정답 여부에 따라서 맞은 경우는 박수소리, 틀린 경우는 앙~ 하는 소리를 낸다.
            //3. 퀴즈를 끝낸후 다시 클릭이 되지 않도록 클릭가능 여부를 false로 바꾼다. > var.nextbody8.clickable
            //4. 새로운 문제를 계속내는 모드가 아닌가? 새로나오는 문제를 풀기로 되어있으면 pass 아니면 notpass  var.nextbody8.pass
            wrongImageTag.addImagePath("sys_images/quiz_incorrect.png");
			wrongImageTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
            wrongImageTag.addClickMedia("sys_audios/effect_incorrect.mp3");
            wrongImageTag.addClickSetvar(getClickableVar(), "false");
            wrongImageTag.addEffect(EffectType.QUIZ_ITEM);
	    	wrongImageTag.setLabel(wrongXY[i].getLabel());
			wrongImageTag.setFont(Conf1.getSizeOfQuizItem(wrongXY[i].getLabel()), "black");
			wrongImageTag.setPosition(new Position(wrongXY[i].getX(), wrongXY[i].getY()));

			wrongImageTag.setClickPage(new NextPage(getPageidIncorrect(i)));		
	    	
        	tagPage.add(wrongImageTag);
        }
        
        return tagPage;
    }
    
    private TagPage getCorrectGen(){
        TagPage tagPage = new TagPage(getPageidCorrect());
		tagPage.setAutoPile(true);//java에선 이렇게 했음.
        // Marks the word as passed. Restudy and onecut skip words marked "pass".
        tagPage.addSetvar(Conf1.getEntryTestPassVar(entry, entryidx.Value), "pass");
        TagImage tagImage = new TagImage("sys_images/quiz_correct.png");//ey
    	tagImage.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
    	tagImage.setLabel(answerXY.getLabel());
    	tagImage.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
    	tagImage.setPosition(new Position(answerXY.getX(), answerXY.getY()));

    	tagPage.addAutoNextPage(Conf1.PAGEID_NEXT_SYMBOL, (int)(2000 * options.getShortRate()));
    	// Adds to the counter that PrecheckEndGenerator compares with the word count.
    	tagPage.add(new TagSetVar("correct_cnt", "+1"));
    	tagPage.add(tagImage);
    	
    	return tagPage;
    }
    
    private List<TagPage> getIncorrectGenList(){
    	List<TagPage> list = new List<TagPage>();
        for(int i = 0 ; i < this.wrongXY.Length ; i++){
        	TagPage incorrectPart1_IncorrectAndMultiCorrectGen = new TagPage(getPageidIncorrect(i));
        	incorrectPart1_IncorrectAndMultiCorrectGen.setAutoPile(true);
        	// A wrong answer shows two steps: the wrong card for 500 ms, then the right answer for
        	// 1500 ms, before moving on. Both times are scaled by the short rate.
        	incorrectPart1_IncorrectAndMultiCorrectGen.addAutoNextPage(getPageidIncorrect2(i), (int)(500 * options.getShortRate()));
            // "notpass" keeps the word in restudy and onecut, whose skip needs "pass".
            incorrectPart1_IncorrectAndMultiCorrectGen.addSetvar(Conf1.getEntryTestPassVar(entry, entryidx.Value), "notpass");
            //변신한 그림을 보여준다.
            TagImage wrongImageTag = new TagImage("sys_images/quiz_incorrect.png");//ew
			wrongImageTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
            wrongImageTag.setLabel(wrongXY[i].getLabel());
			wrongImageTag.setFont(Conf1.getSizeOfQuizItem(wrongXY[i].getLabel()), "black");
			wrongImageTag.setPosition(new Position(wrongXY[i].getX(), wrongXY[i].getY()));
    
	        incorrectPart1_IncorrectAndMultiCorrectGen.add(wrongImageTag);
			list.Add(incorrectPart1_IncorrectAndMultiCorrectGen);
	    	

        	TagPage incorrectPart2_AnswerGen = new TagPage(getPageidIncorrect2(i));
        	incorrectPart2_AnswerGen.setAutoPile(true);
            //정답그림을 보여주는 화면으로 넘어간다.
        	incorrectPart2_AnswerGen.addAutoNextPage(Conf1.PAGEID_NEXT_SYMBOL, (int)(1500 * options.getShortRate()));
            //변신한 그림을 보여준다.
            //2. 오답의 경우 정답까지 알려준다
            TagImage answerImageTag = new TagImage("sys_images/quiz_answer.png");//answer
			answerImageTag.setClickable(getClickableVar(), ConditionSign.EQUALS, "true");
        	answerImageTag.setLabel(answerXY.getLabel());
        	answerImageTag.setFont(Conf1.getSizeOfQuizItem(answerXY.getLabel()), "black");
        	answerImageTag.setPosition(new Position(this.answerXY.getX(), this.answerXY.getY()));
        	
            incorrectPart2_AnswerGen.add(answerImageTag);
            list.Add(incorrectPart2_AnswerGen);
        }
        
        return list;
    }

    /// <summary>
    /// 정해진 순서(idx)에 따라 문제, 오답, 정답 요소들의 위치를 지정한다.
    /// </summary>
    /// <param name="idx">지정한 순서</param>
    /// <param name="label">object 명 또는 object가 결과로 변화되는 물체명</param>
    /// <returns></returns>
    public QuizItem getQuizItem(int idx, String label){
        // Index 0 is top left, 1 top right, 2 bottom left. Any other value, including -1 and 3, is
        // bottom right.
        if(idx == 0)// 이미지 좌측 상단
            return new QuizItem(330, 700 , label);
        if(idx == 1)// 이미지 우측 상단
            return new QuizItem(670, 700 , label);
        if(idx == 2)// 이미지 좌측 하단
            return new QuizItem(330, 850 , label);
        // 이미지 우측 하단
        return new QuizItem(670, 850, label);
    }
}
