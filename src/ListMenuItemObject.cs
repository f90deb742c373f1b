/*
 * Row view that binds a MenuItem to its title, progress text and finished badge. setMenu sets the
 * title layout by menu type and shows learning progress only for WORDPART items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ListMenuItemObject : MonoBehaviour{
	public UnityEngine.UI.Image image;
	public Text Title;
	public Text Percent;
	public GameObject Finished;

	private MenuItem menuItem;
	private bool showTitle;

	public MenuItem getMenuItem(){
		return menuItem;
	}

	public override string ToString() {
		return "" + GetType().Name+ "[ menuItem="+menuItem.toString ()+", x="+transform.localPosition.x+", y="+transform.localPosition.y+"]";
	}

	public void setMenu(MenuItem menuItem, bool showTitle){
		if (menuItem == null) {
			throw new System.ArgumentException("menuItem is null.");
		}
		this.menuItem = menuItem;

		// A null or blank title turns showTitle off, and the Title text is then left unchanged.
		this.showTitle = showTitle && menuItem!= null && menuItem.getTitle () != null && !menuItem.getTitle ().Trim ().Equals ("");
		ContentSizeFitter fitter = Title.GetComponent<ContentSizeFitter> ();
		ContentSizeFitter.FitMode mode;
		// WORDPART rows get a fixed 295×36 title. A rate of 100 shows the finished badge, 1–99
		// shows for example "40%완료", and 0 or below shows "학습시작". A null rate leaves both widgets
		// as they were.
		if (menuItem.getMenuType () == MenuType.WORDPART) {//단어장의 경우.
			fitter.verticalFit = fitter.horizontalFit = mode = ContentSizeFitter.FitMode.Unconstrained;
			Title.rectTransform.sizeDelta = new Vector2 (295f, 36f);
			if (menuItem.getRate ()!=null) {
				if (menuItem.getRate () == 100) { //학습완료
					Finished.SetActive (true);
					Percent.gameObject.SetActive (false);
				} else {
					Finished.SetActive (false);
					if (menuItem.getRate () > 0) {
						Percent.gameObject.SetActive (true);
						Percent.text = menuItem.getRate () + "%완료";
					} else {
						Percent.gameObject.SetActive (true);
						Percent.text = "학습시작";
					}
				}
			}			
		} else {
			Finished.SetActive (false);
			Percent.gameObject.SetActive (false);
			fitter.verticalFit = fitter.horizontalFit = mode = ContentSizeFitter.FitMode.PreferredSize;
		}
		if (showTitle)
			Title.text = menuItem.getTitle ();
	}

	public bool hasSameImage(ListMenuItemObject obj){
		// False when obj is null or this item has no image.
		return (obj != null) && (menuItem.getImage () != null) && (menuItem.getImage().Equals(obj.menuItem.getImage()));
	}

	public string getTitle(){
		// Returns "" when no menu has been set.
		if (menuItem == null)
			return "";
		return menuItem.getTitle ();
	}
}
