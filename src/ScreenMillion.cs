using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "million" screen, opened from the share popup: Take shows the offer to take part, State
/// shows where one stands. GameMain turns it to State once a "mc_100" purchase is saved.
/// </summary>
public class ScreenMillion : Screenton<ScreenMillion>
{
	public enum State { State, Take };

	public Text Title; // 상단 타이틀
	public GameObject TakeObj;
	public GameObject StateObj;

	/// <summary>
	/// The state the screen shows when it next appears.
	/// </summary>
	public State CurrState;

	protected override void LoadScreenDataInternal()
	{
	}

	protected override void onAppearInternal()
	{
		commonDoGame = DoGameCommon;
		ChangeState(CurrState);
	}

	/// <summary>
	/// Sets the title and picks the view; the next DoGame shows it and hides the other one.
	/// </summary>
	public void ChangeState(State state)
	{
		CurrState = state;
		switch (state) {
			case State.Take:
				Title.text = "밀리언 도전하기";
				currDoGame = DoGameTake;
				break;
			case State.State:
				Title.text = "밀리언 도전 현황";
				currDoGame = DoGameState;
				break;
		}
	}

	private void DoGameCommon()
	{
		Title.gameObject.SetActive(true);
	}

	private void DoGameTake(bool show = true)
	{
		TakeObj.SetActive(show);
	}

	private void DoGameState(bool show = true)
	{
		StateObj.SetActive(show);
	}

	public override void onBackPressed()
	{
		screenContainer.changeScreen(Screenton<ScreenMain>.Instance, "onBackPressed()");
	}
}
