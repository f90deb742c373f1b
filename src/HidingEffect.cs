/*
 * Fades the object out after a delay, then hides it, timing both in milliseconds from startTime.
 */
using UnityEngine;
using System;

public class HidingEffect : JEffect{
	private double hidingStartDelay;
	private double hidingDuration;

	public HidingEffect Init(string name, double hidingStartDelay, double hidingDuration){
		Init(name);
		this.hidingStartDelay = Math.Abs(hidingStartDelay);
		this.hidingDuration = Math.Abs(hidingDuration);
		return this;
	}
	
	protected override bool onRunning(){
		// If the total time has passed while the object is still active, it is deactivated and the
		// effect keeps running without stopping.
		if(gameObject.activeSelf && DateTime.Now > startTime.AddMilliseconds(hidingStartDelay + hidingDuration)){
			gameObject.SetActive(false);
			return true;
		}
		
		if(gameObject.activeSelf){
			DateTime nowTime = DateTime.Now;
			// The fade is linear in elapsed time. Example: delay 500 and duration 1000 give 0.5 at
			// 1000 ms and 0 at 1500 ms. Before the delay ends the value is above 1, for example
			// 1.5 at 0 ms.
			float transValue = (float)(1 - (((nowTime - startTime).TotalMilliseconds - hidingStartDelay) / hidingDuration));
			if(transValue <= 0){
				transValue = 0;
			}
			
			Util.SetTrans(transform, transValue);
			if(transValue <= 0){
				stop(null);
				return false;
			}
		}
		return true;
	}
	
	protected override void onStart() {
	}
	
	protected override bool onStop() {	
		return false;
	}
}
