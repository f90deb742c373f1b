/*
 * Controls three overlays: a toast that hides itself, a prompt with one or two buttons, and a
 * progress bar. The prompt stores its callbacks until a button handler runs. Toast drives a
 * coroutine kept in hide, and the prompt and progress views share Modal as their backdrop.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Dialog : Scenegleton<Dialog>
{
	public GameObject Modal;
	public UnityEngine.UI.Image Background;
	public Text Content;

	// 예, 확인
	public GameObject YesNoObj;
	public GameObject NoObj;
	public Text YesNoTitle;
	public Text YesNoContent;
	public GameObject Line;

	public Text YesButtonText;
	public Text NoButtonText;

	private Action yes;
	private Action no;

	// 프로그레스
	public GameObject ProgressObj;
	public Text ProgressText;
	public Slider ProgresSlider;

	private Coroutine hide = null;
	
	/// <summary>
	/// Stopping the running Hide first restarts the timer. The zero-time CrossFadeAlpha calls undo
	/// any half-finished fade left by the previous toast.
	/// </summary>
	public void Toast(string text, float duration = 1.2f)
	{
		if (hide != null) StopCoroutine (hide);

		Background.CrossFadeAlpha (1, 0, false);
		Content.CrossFadeAlpha (1, 0, false);

		Background.gameObject.SetActive (true);

		Content.text = text;
		Line.SetActive(false);

		// Layout is forced now so that Content's sizeDelta reflects the new text before the
		// background is sized from it: a 200 by 40 text gives a 250 by 60 background.
		var fitter = Content.GetComponent<ContentSizeFitter>();
		fitter.SetLayoutHorizontal ();
		fitter.SetLayoutVertical ();

		// 배경의 크기를 Content의 사이즈를 이용하여 확대
		
		Background.rectTransform.sizeDelta = new Vector2 (Content.rectTransform.sizeDelta.x * 1.25f, Content.rectTransform.sizeDelta.y * 1.5f);

		Background.color = new Color (0f, 0f, 0f, 0.7058824f);
		Content.color = new Color (1f, 1f, 1f, 1f);

		hide = StartCoroutine (Hide (duration));
	}

	/// <summary>
	/// Shows for duration, fades for duration, then deactivates, so a default toast lasts 2.4
	/// seconds in all.
	/// </summary>
	IEnumerator Hide(float duration)
	{
		yield return new WaitForSeconds (duration);
		Background.CrossFadeAlpha (0, duration, false);
		Content.CrossFadeAlpha (0, duration, false);

		yield return new WaitForSeconds (duration);
		hide = null;

		Background.gameObject.SetActive (false);
	}
	
	// 아래 버튼 하나
	public void Accept(string message, string buttonText, Action callback)
	{
		YesNoTitle.text = "";
		YesNoContent.text = message;
		YesButtonText.text = buttonText;
		
		yes = callback;
		
		Line.SetActive(false);
		NoObj.SetActive(false);
		
		Modal.SetActive(true);
		YesNoObj.SetActive(true);
	}
	
	public void YesNo(string title, string content, string yesButtonText, string noButtonText, Action yes = null, Action no = null)
	{
		YesNoTitle.text = title;
		YesNoContent.text = content;
		YesButtonText.text = yesButtonText;
		NoButtonText.text = noButtonText;

		Line.SetActive(true);
		
		this.yes = yes;
		this.no = no;
		
		Modal.SetActive(true);
		NoObj.SetActive(true);
		YesNoObj.SetActive(true);
	}
	
	public void OnYes()
	{
		// The dialog is hidden before the callback runs, so a callback that opens another dialog
		// with the same objects keeps it shown.
		Modal.SetActive(false);
		YesNoObj.SetActive(false);
		
		if(yes != null)
		{
			yes();
		}
	}
	
	
	public void OnNo()
	{
		Modal.SetActive(false);
		YesNoObj.SetActive(false);
		
		if(no != null)
		{
			no();
		}
	}

	/// <summary>
	/// Treats 1 as finished. The overlay appears on the first call and hides in the same call that
	/// reaches 1, so that call's message does not stay on screen.
	/// </summary>
	public void Progress(string message, float percentage)
	{
		if(ProgressObj.activeSelf == false)
		{
			Modal.SetActive(true);
			ProgressObj.SetActive(true);
		}
		
		ProgressText.text = message;
		ProgresSlider.value = percentage;
		
		if(percentage >= 1)
		{
			Modal.SetActive(false);
			ProgressObj.SetActive(false);
		}
	}
}
