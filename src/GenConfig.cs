/*
 * Constants read by the generators; SET_WORD_CNT fixes the five-word set size that
 * getOnlyGuessAndCheckDataLinker uses to slice word lists.
 */
using UnityEngine;

/**
 * 설정파일
 */
public class GenConfig {
	
	public const bool FROM_WEB = true;
	/** 1셋 단어수. */
	public const int SET_WORD_CNT = 5;
	/** 예문 최대 글자수. */
	public const int MAX_SENTENCE_LENGTH = 45;
	public const int MAX_TRANSLATION_LENGTH = 35;
	public const int MAX_STUDYCHECK_TITLE_LENGTH = 25;
	
	public const string CONTENTS_DIR = "/CONTENTS";
}
