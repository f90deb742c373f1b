/*
 * Builds a tag document from lesson XML by assembling a tree of DataGeneratorLinker nodes whose
 * leaves are page generators, then rendering the root with toGen. toGen compares the options
 * against fixed TagWriterOptions constants to pick an entry point. The getFrom methods chain
 * several sections, while the getOnly methods each build one section. IncludingClose decides
 * whether a section ends with a CloseGenerator; the chains pass NO and end with the basic-test
 * section instead. The basic-test sections also read a second word list from the
 * Screenton<ScreenLearn> singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * ExcelTool2의 Model이 변경되었으므로 새로 만듦.
 */
public class BasicTagWriter {
    /// <summary>
    /// Holds the words and study status for every builder; toGen reads it in every branch except
    /// ERROR, while getWords tolerates null.
    /// </summary>
    private BasicXml basicXml;

	public BasicTagWriter(BasicXml basicXml) {
		this.basicXml = basicXml;
	}

	/// <summary>
	/// The string is parsed once here, and later calls reuse the resulting BasicXml.
	/// </summary>
	public BasicTagWriter(String xml) {
		this.basicXml = new BasicXml(xml); // xml 문자열을 구문분석함.
	}

	public BasicXml getBasicXml() {
		return this.basicXml;
	}

	/// <summary>
	/// Returns the same list object the builders iterate, so edits to it change later output.
	/// </summary>
	public List<BasicWord> getWords() {
		if (this.basicXml == null) return null;
		return this.basicXml.words;
	}

	/**
	 * 테그파일을 생성함.
	 * @param options {@link TagWriterOptions}. 컨텐츠 생성 옵션.
	 * @return 생성된 테그 문자열.
	 */
	public String toGen(TagWriterOptions options){
		// Options are matched with == against the predefined constants; the three guess-and-check
		// constants share one chain.
		if (options == null) throw new System.ArgumentException("options is null.");
		
		DataGeneratorLinker gen = null;

		if (options == TagWriterOptions.FROM_STUDYCHECK) { 
			gen = this.getFromStudycheckDataLinker(this.basicXml, options);
		} else if (options == TagWriterOptions.FROM_PRECHECK) {
			gen = this.getFromPrecheckDataLinker(this.basicXml, options);
		} else if (options == TagWriterOptions.FROM_GUESS_AND_CHECK1 ||
				options == TagWriterOptions.FROM_GUESS_AND_CHECK2 || options == TagWriterOptions.FROM_GUESS_AND_CHECK3) {
			gen = this.getFromGuessAndCheckDataLinker(this.basicXml, options);
		} else if (options == TagWriterOptions.FROM_BASIC_TEST) {
			gen = this.getFromBasicTestDataLinker(this.basicXml, options);
		} else if (options == TagWriterOptions.ONLY_BASIC_TEST_2ND) {
			gen = this.getOnlyBasicTest2ndDataLinker(this.basicXml, options);
		} else if (options == TagWriterOptions.ONLY_RESTUDY) {
			// Single-section modes pass IncludingClose.YES so their standalone output ends with a
			// close page.
			gen = this.getOnlyRestudyDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ONLY_IMAGES) {
			gen = this.getOnlyImageDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ONLY_GUESSING_QUIZ) {
			gen = this.getOnlyGuessingQuizDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ONLY_COLLOCATIONS) {
			gen = this.getOnlyCollocationsDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ONLY_WHATAMI) {
			gen = this.getOnlyWhatamiDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ONLY_ENGLISH_ENGLISH) {
			gen = this.getOnlyEng2engDataLinker(this.basicXml, options, IncludingClose.YES);
		} else if (options == TagWriterOptions.ERROR) {
			// ERROR ignores the words and yields only a close page with fixed title and subtitle
			// strings.
			gen = this.getOnlyCloseDataLinker(this.basicXml, options, "시스템에러", "관리자에게 문의하세요.");
		}
		
		// Options matching no branch leave gen null, and the method returns null rather than an
		// empty document.
		if (gen == null) return null;
		
		return gen.toGen();
	}

	/// <summary>
	/// Unlike the other chains, this one has no intro page: it runs studycheck, then
	/// guess-and-check, then the basic test. When called from toGen, appOption is FROM_STUDYCHECK,
	/// so guess-and-check omits its begin and per-set pages but keeps the word pages.
	/// </summary>
	public DataGeneratorLinker getFromStudycheckDataLinker(BasicXml basicXml, TagWriterOptions appOption) {
		DataGeneratorLinker gen = new DataGeneratorLinker(appOption.getStatus());
		
		gen.add(this.getOnlyStudycheckDataLinker(basicXml, appOption, IncludingClose.NO));
		gen.add(this.getOnlyGuessAndCheckDataLinker(basicXml, appOption, IncludingClose.NO));
		gen.add(this.getOnlyBasicTestDataLinker(basicXml, appOption));
		
		return gen;
	}
	
	/// <summary>
	/// Chain order is intro, precheck, what-am-I, guess-and-check, basic test. The what-am-I linker
	/// may be null and is added as returned.
	/// </summary>
	public DataGeneratorLinker getFromPrecheckDataLinker(BasicXml basicXml, TagWriterOptions appOption) {
		DataGeneratorLinker gen = new DataGeneratorLinker(appOption.getStatus());
		gen.add(new BasicFlashIntroGenerator(appOption, basicXml.studyStatus.lessonTitle, basicXml.studyStatus.partTitle));
		gen.add(this.getOnlyPrecheckDataLinker(basicXml, appOption, IncludingClose.NO));
		gen.add(this.getOnlyWhatamiDataLinker(basicXml, appOption, IncludingClose.NO));
		gen.add(this.getOnlyGuessAndCheckDataLinker(basicXml, appOption, IncludingClose.NO));
		gen.add(this.getOnlyBasicTestDataLinker(basicXml, appOption));
		
		return gen;
	}
	
	/// <summary>
	/// The precheck chain without its precheck section.
	/// </summary>
	public DataGeneratorLinker getFromGuessAndCheckDataLinker(BasicXml basicXml, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		gen.add(new BasicFlashIntroGenerator(options, basicXml.studyStatus.lessonTitle, basicXml.studyStatus.partTitle));
		gen.add(this.getOnlyWhatamiDataLinker(basicXml, options, IncludingClose.NO));
		gen.add(this.getOnlyGuessAndCheckDataLinker(basicXml, options, IncludingClose.NO));
		gen.add(this.getOnlyBasicTestDataLinker(basicXml, options));

		return gen;
	}
	
	/// <summary>
	/// Shortest chain: the intro, then the basic test.
	/// </summary>
	public DataGeneratorLinker getFromBasicTestDataLinker(BasicXml basicXml, TagWriterOptions options){
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		gen.add(new BasicFlashIntroGenerator(options, basicXml.studyStatus.lessonTitle, basicXml.studyStatus.partTitle));
		gen.add(this.getOnlyBasicTestDataLinker(basicXml, options));
		return gen;
	}
	
	/// <summary>
	/// Adds one quiz per word in list order, with no filtering by word type.
	/// </summary>
	public DataGeneratorLinker getOnlyGuessingQuizDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			gen.add(new GuessingQuizGenerator(options, word));
		}

		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// The contents page needs words, but the end page is always added, so an empty lesson still
	/// yields an end page.
	/// </summary>
	public DataGeneratorLinker getOnlyStudycheckDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (basicXml.hasWords()) gen.add(new StudycheckContentsGenerator(options, basicXml.words, basicXml.studyStatus.lessonTitle));
		
		gen.add(new StudycheckEndGenerator(options));
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Begin, contents and one quiz per word require words; the end page gets the list even when it
	/// is empty.
	/// </summary>
	public DataGeneratorLinker getOnlyPrecheckDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (basicXml.hasWords()) {
			gen.add(new PrecheckBeginGenerator(options, basicXml.words));
			gen.add(new PrecheckContentsGenerator(options, basicXml.words));
			foreach (BasicWord word in basicXml.words) {
				gen.add(new PrecheckQuizGenerator(options, word));
			}
		}
		
		gen.add(new PrecheckEndGenerator(options, basicXml.words));
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Adds both pages or neither, and never a close page; the callers here pass the singleton's
	/// word list, not the lesson's.
	/// </summary>
	public DataGeneratorLinker getOnlyMyVocaDataLinker(BasicXml basicXml, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (basicXml.hasWords()) {
			gen.add(new MyVocaCheckGenerator(options, basicXml.words));
			gen.add(new MyVocaEndGenerator());
		}
		
		return gen;
	}
	
	/// <summary>
	/// Splits the words into sets and emits, per word, an entry page plus a type-specific contents
	/// page and an optional quiz, then collocation pages. Ahead and end pages frame the whole
	/// section.
	/// </summary>
	public DataGeneratorLinker getOnlyGuessAndCheckDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		// The ahead page depends only on isWithoutStop, so it appears even for FROM_STUDYCHECK and
		// for an empty list.
		if (options.isWithoutStop() == false) gen.add(new GuessAndCheckAheadGenerator(options));
		
		if (basicXml.hasWords()) {
			// Begin and per-set pages are left out both for FROM_STUDYCHECK and when stops are
			// disabled.
			if (options != TagWriterOptions.FROM_STUDYCHECK && options.isWithoutStop() == false) { 
				gen.add(new GuessAndCheckBeginGenerator(options)); // 등장 앞 Generator
			}
			
			// Set i covers indices (i-1)*SET_WORD_CNT through i*SET_WORD_CNT-1, and the loop runs
			// while that first index lies within the list. With 12 words and getSetnum() 1, sets
			// 1, 2 and 3 cover 0-4, 5-9 and 10-11; at i=4 the start is 15 > 11, so the loop stops.
			// With getSetnum() 2 the loop starts at set 2, so words 0-4 are skipped.
			for (int i = options.getSetnum(); (i - 1) * GenConfig.SET_WORD_CNT <= (basicXml.words.Count - 1); i++) {
				if (options != TagWriterOptions.FROM_STUDYCHECK && options.isWithoutStop() == false) {
					// 등장 내Set Generator
					gen.add(new GuessAndCheckContentsGenerator(options, basicXml.words, i, false));
				}

				// Checking Count as well keeps the last, partial set from indexing past the end.
				for (int j = (i - 1) * GenConfig.SET_WORD_CNT; j < (i * GenConfig.SET_WORD_CNT) && j < basicXml.words.Count; j++) {
					BasicWord word = basicXml.words[j];
					
					// Types are tested in this order and only the first match produces pages. An
					// etymology word gets its entry page from getOnlyEtymologyDataLinker, and a
					// word matching no type gets no entry page.
					if (word.isBasicImage()) {
						gen.add(new EntryFirstGenerator(options, word)); // 단어등장
						gen.add(new ImageContentsGenerator(options, word)); // 이미지형 컨텐츠
						// Every branch drops the guessing quiz when isWithoutStop() is true.
						if (options.isWithoutStop() == false) gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
					} else if (word.isBasicOnecut()) {
						gen.add(new EntryFirstGenerator(options, word)); // 단어등장
						gen.add(new OnecutContentsGenerator(options, word)); // 이미지형 컨텐츠
						if (options.isWithoutStop() == false) gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
					} else if (word.isBasicSituation()) {
						gen.add(new EntryFirstGenerator(options, word)); // 단어등장
						gen.add(new SituationContentsGenerator(options, word)); // 단어등장
						if (options.isWithoutStop() == false) gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
					} else if (word.isValidEtymology()) {
						gen.add(this.getOnlyEtymologyDataLinker(word, options)); // 단어등장
						if (options.isWithoutStop() == false) gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
					} else if (word.isBasicEng2eng()) {
						gen.add(new EntryFirstGenerator(options, word)); // 단어등장
						gen.add(new Eng2engContentsGenerator(options, word)); // 단어등장
						if (options.isWithoutStop() == false) gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
					} 
					// This is checked outside the type chain, so any word with collocations gets
					// this page, including one that matched no type. The test is
					// getCollocationSize, not the isValidCollocation used by
					// getOnlyCollocationsDataLinker.
					if (word.getCollocationSize() > 0) {
						// Collocations
						gen.add(new CollocationsContentsGenerator(options, word));
					}
				}
				
			}

		}
		
		// The end page and the optional close page are added even when no words exist.
		gen.add(new GuessAndCheckEndGenerator(options));
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}

	/// <summary>
	/// Keeps only isBasicImage words. Unlike the guess-and-check section, the quiz is added
	/// regardless of isWithoutStop, and collocations are not included.
	/// </summary>
	public DataGeneratorLinker getOnlyImageDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			if (word.isBasicImage()) {
				gen.add(new EntryFirstGenerator(options, word)); // 단어등장
				gen.add(new ImageContentsGenerator(options, word)); // 이미지형 컨텐츠
				gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Same pattern as the image section, filtered by isBasicOnecut.
	/// </summary>
	public DataGeneratorLinker getOnlyOnecutDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			if (word.isBasicOnecut()) {
				gen.add(new EntryFirstGenerator(options, word)); // 단어등장
				gen.add(new OnecutContentsGenerator(options, word)); // 이미지형 컨텐츠
				gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));

		return gen;
	}
	
	/// <summary>
	/// Same pattern, filtered by isBasicSituation.
	/// </summary>
	public DataGeneratorLinker getOnlySituationDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			if (word.isBasicSituation()) {
				gen.add(new EntryFirstGenerator(options, word)); // 단어등장
				gen.add(new SituationContentsGenerator(options, word)); // 단어등장
				gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Same pattern, filtered by isBasicEng2eng.
	/// </summary>
	public DataGeneratorLinker getOnlyEng2engDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			if (word.isBasicEng2eng()) {
				gen.add(new EntryFirstGenerator(options, word)); // 단어등장
				gen.add(new Eng2engContentsGenerator(options, word)); // 단어등장
				gen.add(new GuessingQuizGenerator(options, word)); // Guessing Quizz
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Returns null, not an empty linker, when options.withoutWhatami is set or no word passes
	/// isValidWhoami; the chain builders add that null as is.
	/// </summary>
	public DataGeneratorLinker getOnlyWhatamiDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		if (options.withoutWhatami) {
			return null;
		}
		
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		// The first pass only detects whether any word qualifies, so the begin page is never
		// emitted without contents; it does not stop at the first hit.
		bool hasWhatami = false;
		foreach (BasicWord word in basicXml.words) {
			if (word.isValidWhoami()) {
				hasWhatami = true;
			}
		}
		
		if (!hasWhatami) return null;
		
		gen.add(new WhatamiBeginGenerator(options)); // AS절 등장
		// The second pass adds contents, then answer, for each qualifying word in list order.
		foreach (BasicWord word in basicXml.words) {
			if (word.isValidWhoami()) {
				gen.add(new WhatamiContentsGenerator(options, word)); // AS절 컨텐츠
				gen.add(new WhatamiAnswerGenerator(options, word)); // AS절 답
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	public DataGeneratorLinker getOnlyCollocationsDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		// Only words passing isValidCollocation contribute, one page each.
		for (int j = 0; j < basicXml.words.Count; j++) {
			BasicWord word = basicXml.words[j];
			if (word.isValidCollocation()) {
				gen.add(new CollocationsContentsGenerator(options, word));
			}
		}
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));

		return gen;
	}
	
	/// <summary>
	/// An invalid etymology yields an empty linker. Otherwise the word gets an entry page, a first
	/// page, part pages for each element of getMorParts, and a last page.
	/// </summary>
	public DataGeneratorLinker getOnlyEtymologyDataLinker(BasicWord word, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (word.isValidEtymology()) {
			List<String> part = EtymologyPartGenerator.getMorParts(word);
			
			gen.add(new EntryFirstGenerator(options, word)); // 단어등장
			gen.add(new EtymologyFirstGenerator(options, word,part)); // ETYMOlogy 
			for (int i=0; i < part.Count; i++) {
				gen.add(new EtymologyPartGenerator(options, word, 0, part, i));
				// getMaxConCnt caps the part variants per part, with 0 meaning all four. A limit
				// of 2 gives variants 0 and 1, and a limit of 1 gives only variant 0; with three
				// parts and a limit of 2 there are six part pages.
				if (options.getMaxConCnt() == 0 || options.getMaxConCnt() >= 2) {
					gen.add(new EtymologyPartGenerator(options, word, 1, part, i));
				}
				if (options.getMaxConCnt() == 0 || options.getMaxConCnt() >= 3) {
					gen.add(new EtymologyPartGenerator(options, word, 2, part, i));
				}
				if (options.getMaxConCnt() == 0 || options.getMaxConCnt() >= 4) {
					gen.add(new EtymologyPartGenerator(options, word, 3, part, i));
				}
			}
			gen.add(new EtymologyLastGenerator(options, word, part));
		}
		
		return gen;
	}

	/// <summary>
	/// With words, adds the begin page, first round, restudy and second round. The voca section
	/// comes from the singleton's list regardless of this lesson's words, and the end page is
	/// always added.
	/// </summary>
	public DataGeneratorLinker getOnlyBasicTestDataLinker(BasicXml basicXml, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (basicXml.hasWords()) {
			gen.add(new BasicTestBeginGenerator(options));
			gen.add(this.getOnly1stRoundDataLinker(basicXml, options, IsFirst.YES));
			gen.add(new RestudyContentsGenerator(options, basicXml.words));
			gen.add(this.getOnly2ndRoundDataLinker(basicXml, options, IsFirst.NO));
		}
		
		// Reads shared state rather than the basicXml argument, so output depends on what the
		// singleton holds at call time.
		if (Screenton<ScreenLearn>.Instance.getBasicXml0().hasWords()) {
			gen.add(this.getOnlyMyVocaDataLinker(Screenton<ScreenLearn>.Instance.getBasicXml0(), options));
		}
		
		gen.add(new BasicTestEndGenerator(options, basicXml.studyStatus.lessonTitle, basicXml.studyStatus.partTitle));
		
		return gen;
	}
	
	/// <summary>
	/// The basic-test section minus its begin page, first round and restudy.
	/// </summary>
	public DataGeneratorLinker getOnlyBasicTest2ndDataLinker(BasicXml basicXml, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		if (basicXml.hasWords()) {
			gen.add(this.getOnly2ndRoundDataLinker(basicXml, options, IsFirst.NO));
		}

		if (Screenton<ScreenLearn>.Instance.getBasicXml0().hasWords()) {
			gen.add(this.getOnlyMyVocaDataLinker(Screenton<ScreenLearn>.Instance.getBasicXml0(), options));
		}

		gen.add(new BasicTestEndGenerator(options, basicXml.studyStatus.lessonTitle, basicXml.studyStatus.partTitle));
		
		return gen;
	}
	
	/// <summary>
	/// Each word's quiz is built with round number 1, in list order.
	/// </summary>
	public DataGeneratorLinker getOnly1stRoundDataLinker(BasicXml basicXml, TagWriterOptions options, IsFirst isFirst) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		foreach (BasicWord word in basicXml.words) {
			gen.add(new BasicTestQuizGenerator(options, word, 1));
		}
		
		return gen;
	}
	
	/// <summary>
	/// Restudy receives the whole word list in one generator.
	/// </summary>
	public DataGeneratorLinker getOnlyRestudyDataLinker(BasicXml basicXml, TagWriterOptions options, IncludingClose includingClose) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		gen.add(new RestudyContentsGenerator(options, basicXml.words));
		
		if (includingClose == IncludingClose.YES) gen.add(new CloseGenerator(options));
		
		return gen;
	}
	
	/// <summary>
	/// Second round: connect and sub-begin pages, one round-2 quiz per word, then a retry page.
	/// </summary>
	public DataGeneratorLinker getOnly2ndRoundDataLinker(BasicXml basicXml, TagWriterOptions options, IsFirst isFirst) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());

		gen.add(new BasicTestSubConnectGenerator(options));
		gen.add(new BasicTestSubbeginGenerator(options, "BasicTest / 2nd Round", 2, isFirst));

		DataGenerator firstWordGenerator = null;
		for (int i = 0; i < basicXml.words.Count; i++) {
			BasicWord word = basicXml.words[i];
			BasicTestQuizGenerator newLinker = new BasicTestQuizGenerator(options, word, 2);
			gen.add(newLinker);
			// Kept so the retry page can be given the first quiz's first page id; with an empty
			// list it stays null and the retry page gets null.
			if (i == 0) firstWordGenerator = newLinker;
		}

		gen.add(new BasicTestRetryGenerator(firstWordGenerator != null ? firstWordGenerator.getFirstPageid() : null));

		return gen;
	}
	
	/// <summary>
	/// basicXml is not read; only the title and subtitle reach the close page.
	/// </summary>
	public DataGeneratorLinker getOnlyCloseDataLinker(BasicXml basicXml, TagWriterOptions options, String title, String subtitle) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());
		
		gen.add(new CloseGenerator(options, title, subtitle));
		
		return gen;
	}
	
	/// <summary>
	/// Wraps the guess-and-check section, with its close page, in one more linker.
	/// </summary>
	public DataGeneratorLinker getForContentsLinker(BasicXml basicXml, TagWriterOptions options) {
		DataGeneratorLinker gen = new DataGeneratorLinker(options.getStatus());

		gen.add(this.getOnlyGuessAndCheckDataLinker(basicXml, options, IncludingClose.YES));
		
		return gen;
	}

}
