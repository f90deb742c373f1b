/*
 * Writes a slideshow of the word's images, one page each, capped by the options' maximum content
 * count when that count is positive. Each page plays the word's pronunciations in turn and shows
 * the image, floating if the options ask. With several images, the pages advance on their own up
 * to the last one, which offers the next button. Unless the options are without-stop, each page
 * also gets a .his copy with left and right buttons that cycle through the images. Returns null
 * when the word has no images.
 */
using System;

public class ImageContentsGenerator : DataGenerator
{
	private TagWriterOptions options;
	
	private BasicWord word;

	public ImageContentsGenerator(TagWriterOptions options, BasicWord word)
	{
		this.options = options;
		this.word = word;
	}

	private string getPageid(int seq, int lastSeq)
	{
		// Only the last page's id gets the .LAST suffix.
		return "image." + Conf1.entry2line(this.word.getEntry()) + "." + seq + ((seq == lastSeq) ? ".LAST" : "");
	}
	
	private string getPageidHis(int seq, int lastSeq)
	{
		// Indices wrap so the buttons cycle: with three images, left from 0 reaches 2 and right
		// from 2 reaches 0.
		if (seq > lastSeq) seq = 0;
		if (seq < 0) seq = lastSeq;
		
		return "image." + Conf1.entry2line(this.word.getEntry()) + "." + seq + ".his" + ((seq == lastSeq) ? ".LAST" : "");
	}

	public override string toGenInternal()
	{
		if (word.getImageSize() == 0) return null;
		TagDorlebex dorlebex = new TagDorlebex("images");

		int imageCnt = word.getImageSize();
		if (options.getMaxConCnt() > 0)
		{
			imageCnt = Math.Min(imageCnt, options.getMaxConCnt());
		}
		int lastSeq = imageCnt - 1;
		for (int i = 0; i < imageCnt; i ++)
		{
			TagPage page = new TagPage(getPageid(i, lastSeq));
			page.setAutoPassPage("$PAGEID_NEXT_SYMBOL$", new Condition(Conf1.getEntryTestPassVar(word.getEntry(), (int)word.getEntryidx()), ConditionSign.EQUALS, "pass"));
			page.add(new TagImage("images/learning_bg.png"));

			if (word.getPronunciationSize() > 0)
			{
				TagSound soundTag = new TagSound();
				// Pronunciations repeat when there are fewer of them than images: two
				// pronunciations over three images play 0, 1, 0.
				soundTag.addUrl(word.pronunciations[i % word.getPronunciationSize()].getProUrl_forService());
				page.add(soundTag);
			}
			
			TagImage t4 = new TagImage(word.images[i].getImgUrl_forService()).withBorder(30).withPosition(new Position(500, 500, 940, 940));
			if (options.IsFloating())
			{
				t4 = t4.addEffect(EffectType.FLOATING);
			}
			page.add(t4);
			
			if (imageCnt == 1)	// 이미지가 하나일 경우 넘어가기버튼 1초 뒤에 출력
			{
				page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(1000 * options.getShortRate())));
				dorlebex.add(page);
			}
			else
			{
				// 이미지가 여러개일 경우	: 다음이미지로 자동넘기기
				// 기본set|최대5장일 경우	: 넘어가기버튼 1초 뒤에 출력
				TagPage his = (TagPage)page.clone();
				// The copy is cloned before any buttons are added, so it carries only the shared
				// content plus its own browse buttons.
				his.setName(getPageidHis(i, lastSeq));

				// When stops are allowed, the last automatic page also gets left and right buttons
				// into the .his pages, besides the next button. Earlier pages advance after 2200
				// ms scaled.
				if (i == lastSeq)
				{
					if (!options.isWithoutStop())
					{
						page.addAll(Conf1.getLeftButton(getPageidHis(i - 1, lastSeq), (int)(1000 * options.getShortRate())));
						page.addAll(Conf1.getRightButton(getPageidHis(0, lastSeq), (int)(1000 * options.getShortRate())));
					}
					
					page.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", (int)(1000 * options.getShortRate())));
				}
				else
				{
					page.add(new TagAutoNextPage(getPageid(i + 1, lastSeq), (int)(2200 * options.getShortRate())));
				}
				
				// The .his buttons appear at once unless floating is on, in which case they wait
				// 1000 ms scaled.
				his.addAll(Conf1.getLeftButton(getPageidHis(i - 1, lastSeq), options.IsFloating() ? (int)(1000 * options.getShortRate()) : 0));
				his.addAll(Conf1.getRightButton(getPageidHis(i + 1, lastSeq), options.IsFloating() ? (int)(1000 * options.getShortRate()) : 0));
				his.addAll(Conf1.getNextButton(options, "$PAGEID_NEXT_SYMBOL$", options.IsFloating() ? (int)(1000 * options.getShortRate()) : 0));

				dorlebex.add(page);
				
				if (!options.isWithoutStop())
				{
					dorlebex.add(his);
				}
			}
		}
		
		return new TagWriter(dorlebex).toGen();
	}
}
