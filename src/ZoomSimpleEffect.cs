/*
 * Moves the X and Y scale toward their targets by a fixed step per tick, each axis on its own. An
 * axis snaps to its target once it is within one step and is then left alone; the effect stops
 * when both axes are done.
 */
using UnityEngine;
using System;

public class ZoomSimpleEffect : JEffect{
	private float zoom_speedx;//무조건 양수로 세팅하다.
	private float zoom_speedy;//무조건 양수로 세팅하다.
	private float target_scalex;
	private float target_scaley;
	
	bool stopx = false;
	bool stopy = false;
	
	public ZoomSimpleEffect Init(string name, float target_scale, float zoom_speed){
		// The single-scale overload uses the same target and step for both axes.
		return Init(name, target_scale, target_scale, zoom_speed, zoom_speed);
	}

	public ZoomSimpleEffect Init(string name, float target_scalex, float target_scaley
	                                                                    , float zoom_speedx, float zoom_speedy){
		Init(name);
		this.target_scalex = target_scalex;
		this.target_scaley = target_scaley;
		this.zoom_speedx = Math.Abs(zoom_speedx);
		this.zoom_speedy = Math.Abs(zoom_speedy);
		return this;
	}
	
	protected override bool onRunning() {
		if(stopx == false){
			// Example: scale 1, target 2 and step 0.3 give 1.3, 1.6, 1.9, then 2 on the fourth
			// tick because 0.1 is within a step. A zero step finishes only an axis already at its
			// target.
			if(System.Math.Abs(transform.localScale.x - target_scalex) <= zoom_speedx){
				Util.SetScaleX(transform, target_scalex);
				stopx = true;
			}
			else{
				Util.SetScaleX(transform, transform.localScale.x + zoom_speedx * System.Math.Sign(target_scalex - transform.localScale.x) );
			}
		}
		if(stopy == false){
			if(System.Math.Abs(transform.localScale.y - target_scaley) <= zoom_speedy){
				Util.SetScaleY(transform, target_scaley);
				stopy = true;
			}
			else{
				Util.SetScaleY(transform, transform.localScale.y + zoom_speedy * System.Math.Sign(target_scaley - transform.localScale.y) );
			}
		}
		
		if(stopx && stopy){
			stop(null);
			return false;
		}
		
		return true;
	}
	
	protected override void onStart() {
		
	}
}
