/*
 * Changes nothing visible. It stops once time milliseconds have passed since start(), so its
 * effect is the stop notification to an attached listener and the removal of the component.
 */
using UnityEngine;
using System;

public class TimerEffect : JEffect{
	public const string TAG = "TimerEffect";
	private double time;

	public TimerEffect Init(double time){
		return Init(null, time);
	}
	
	public TimerEffect Init(string name, double time){
		Init(name);
		Log.d(TAG, "TimerEffect created. ");
		this.time = Math.Abs(time);
		return this;
	}
	
	protected override bool onRunning(){
		if(DateTime.Now > startTime.AddMilliseconds(time)){
			Log.d(TAG, "call TimerEffect.stop()");
			stop(null);
			return false;
		}
		return true;
	}
	
	protected override void onStart() {

	}
	
	protected override bool onStop() {	
		return false;
	}
}
