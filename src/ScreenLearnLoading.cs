/*
 * A pass-through screen: onAppearInternal resets demoPartIdx and sets isFirst, the first DoGame
 * clears the flag, and the next DoGame switches to ScreenLearn. supportPlayInternal returns true,
 * so supportPlay never shows its alert. Back goes to the main screen when the caller is this
 * screen or ScreenLearn, and otherwise to the caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenLearnLoading : Screenton<ScreenLearnLoading>{
	private static bool isFirst;
	protected override void LoadScreenDataInternal()
	{
	}

	protected override void onAppearInternal()
	{
		GameData.demoPartIdx = 0;
		MenuType menuType = GameData.getLearnInformation().menuItem.getMenuType();
		isFirst = true;
    }
    public static bool supportPlay(bool showAlert)
    {
        bool b = ScreenLearnLoading.supportPlayInternal();
        if (!b && showAlert) {
            GameData.setFullNotice("[리도보카 알림]", "리도보카 학습에 필요한 라이브러리가 없습니다.", null, true);
        }
        return b;
    }
    private static bool supportPlayInternal()
    {
		return true;
	}
	public override void DoGame()
	{
		// Because of this check, the switch comes one frame after appearing, not on the first
		// DoGame.
		if (!isFirst) {
			screenContainer.changeScreen (Screenton<ScreenLearn>.Instance, "DoGame()");
			return;
		}
		if (isFirst){
			isFirst = false;
		}
	}

	public override void onBackPressed()
	{
        if (GameData.getLearnInformation() != null) {
			if (GameData.getLearnInformation ().getScreenLearnCaller () == this || GameData.getLearnInformation ().getScreenLearnCaller () == Screenton<ScreenLearn>.Instance) {
				screenContainer.changeScreen (Screenton<ScreenMain>.Instance, "onBackPressed()");
			} else {
				screenContainer.changeScreen (GameData.getLearnInformation ().getScreenLearnCaller (), "onBackPressed()");
			}
		}
	}
}
