/*
 * Fixed screen positions for word-list popup buttons and part-list buttons. Each part-list button
 * sits at x 420, and its y starts at 385 and steps 75 per seq, so seq 3 gives y 535.
 */
using UnityEngine;

public class AppConfig2 {
	
	public const int WORDLIST_POPUP_BTN_LEFT_X = 540;
	public const int WORDLIST_POPUP_BTN_MIDDLE_X = 640;
	public const int WORDLIST_POPUP_BTN_RIGHT_X = 740;
	public const int WORDLIST_POPUP_BTN_y = 620;
	
	
	public static int getPartListBtnX(int seq) {
		return 420;
	}
		
	public static int getPartListBtnY(int seq) {
		return 385 + 75 * (seq - 1);
	}

}
