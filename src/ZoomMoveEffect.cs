/*
 * Interpolates position and scale linearly from the values captured in onStart to the targets over
 * maxTimes ticks. progress is curTime over maxTimes, capped at 1. When curTime reaches maxTimes
 * the exact targets are set, and the next tick stops the effect.
 */
using UnityEngine;

public class ZoomMoveEffect : JEffect{
	protected float targetX;
	protected float targetY;
	protected float targetScaleX;
	protected float targetScaleY;
	protected float maxTimes;
	
	protected float startX;
	protected float startY;
	protected float startScaleX;
	protected float startScaleY;

	bool waitToStop;
	
	int curTime;
	float progress;
	
	public ZoomMoveEffect Init(string name, float targetX, float targetY
	                    , float targetScaleX, float targetScaleY, float maxTimes    ){
		Init(name);
		this.targetX = targetX;
		this.targetY = targetY;
		this.targetScaleX = targetScaleX;
		this.targetScaleY = targetScaleY;
		this.maxTimes = maxTimes;
		
		print("ZoomEffect.targetX=" + targetX);
		print("ZoomEffect.targetY=" + targetY);
		print("ZoomEffect.targetScaleX=" + targetScaleX);
		print("ZoomEffect.targetScaleY=" + targetScaleY);
		print("ZoomEffect.maxTimes=" + maxTimes);

		return this;
	}
	
	protected override bool onRunning() {
		curTime++;
		
		// Example: maxTimes 4 gives progress 0.25, 0.5, 0.75, 1 on ticks 1 to 4, and tick 5 stops.
		// maxTimes 0 gives 1 at once because curTime / 0 is infinity.
		progress = Mathf.Min(1f, curTime / maxTimes);
		print("progress=" + progress);
		
		Util.SetX(transform, startX + (targetX - startX) * progress );
		Util.SetY(transform, startY + (targetY - startY) * progress);
		Util.SetScaleX(transform, startScaleX + (targetScaleX - startScaleX) * progress);
		Util.SetScaleY(transform, startScaleY + (targetScaleY - startScaleY) * progress);
		
		if(curTime >= maxTimes){
			if(waitToStop){
				stop(null);
				return false;
			}
			else{
				// Setting the targets directly removes any float rounding left by the
				// interpolation before the final stop tick.
				Util.SetX(transform, targetX);
				Util.SetY(transform, targetY);
				Util.SetScaleX(transform, targetScaleX);
				Util.SetScaleY(transform, targetScaleY);
				
				waitToStop = true;
			}			
		}
		
		return true;
	}

	protected override void onStart() {
		startX = Util.GetX(transform);
		startY = Util.GetY(transform);
		startScaleX = transform.localScale.x;
		startScaleY = transform.localScale.y;
	}

	protected override bool onStop() {
		return false;
	}
}
