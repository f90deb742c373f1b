/*
 * Hides the object on start, reactivates it once showupStartDelay milliseconds have passed since
 * startTime, and then stops.
 */
using UnityEngine;
using System;

public class ShowEffect : JEffect{
	private double showupStartDelay;

	public ShowEffect Init(string name, double showupStartDelay){
		Init(name);
		this.showupStartDelay = Math.Abs(showupStartDelay);
		return this;
	}
	
	protected override bool onRunning() {
		if(gameObject.activeSelf == false && DateTime.Now > startTime.AddMilliseconds(showupStartDelay)){
			gameObject.SetActive(true);
			// For four named arrow and button images, the object is moved to the end of its
			// sibling list so it draws over its siblings.
			if(name == "tongtrans/arrows_left.png" || name == "tongtrans/arrows_right.png"
				|| name == "tongtrans/prevbutton.png" || name == "tongtrans/nextbutton.png") {
				transform.SetAsLastSibling();
			}
			stop(null);
			return false;
		}
		return true;
	}
	
	protected override void onStart() {
		gameObject.SetActive(false);
	}
	
	protected override bool onStop() {
		return false;
	}
}
