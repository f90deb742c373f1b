/*
 * Builds the single closing page of the basic test and returns its generated text. The page shows
 * the optional title and plays the result sound. Ordinary runs add the subtitle, a completion
 * message, a back button and a command. Runs started from the study check show a different message
 * and a close button that leads to the study check page.
 */
using UnityEngine;

public class BasicTestEndGenerator : DataGenerator {

	TagWriterOptions options;
	string title;
	string subtitle;
	public BasicTestEndGenerator(TagWriterOptions options, string title, string subtitle){
		this.options = options;
		this.title = title;
		this.subtitle = subtitle;
	}	
	public override string toGenInternal(){
		TagPage nextPage = new TagPage("basictest.end");
		if(title!=null)
			nextPage.add(new TagText(title).withPosition(500, 200).withFont(90, "sliver"));
		
		nextPage.add(new TagSound(
			"sys_audios/effect_result.mp3"
		));
		// Only the study check mode takes the else branch; every other option value gets the back
		// button and the "B" command.
		if(options != TagWriterOptions.FROM_STUDYCHECK) {
			if(subtitle!=null)
				nextPage.add(new TagText(subtitle).withPosition(500, 350).withFont(60, "sliver"));

			nextPage.add(
				new TagText(options.isKorean()? "학습이  모두 종료되었습니다.":"学習が終了しました。")
				.withPosition(500, 600)
				.withFont(60, "gray")
			);
			nextPage.add(
				new TagImage("sys_images/okbutton.png")
				.withClickPage("$back")
				.withPosition(500, 800)
			);			
			nextPage.add(new TagCommand("B")
			);


		} else {
			nextPage.add(
				new TagText(options.isKorean()? "선택한 단어학습이 모두 종료되었습니다.":"選択した単語学習が終了しました。")
				.withPosition(500, 600)
				.withFont(60, "gray")
			);								nextPage.addAll(Conf1.getCloseButton( Conf1.getStudycheckPageName(), 10));
			
		}
		return new TagWriter(nextPage).toGen();
	}
}
