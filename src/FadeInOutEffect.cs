/*
 * Each tick, steps the Util.GetTrans value by fadeinBit: up to 1 when fadeinBit is positive, down
 * to 0 when negative. The value is clamped at the bound, and the effect stops on the tick after
 * the bound is reached.
 */
using UnityEngine;

public class FadeInOutEffect : JEffect{
	public static float MAX_TRANS = 1;
	public static float MIN_TRANS = 0;
	
	private float fadeinBit;
	
	public void Init(string name, float fadeinBit){
		Init(name);
		this.fadeinBit = fadeinBit;
	}
	
	protected override bool onRunning() {
		// Example: fadeinBit 0.25 from 0 gives 0.25, 0.5, 0.75, 1, and the fifth tick stops. A
		// zero fadeinBit stops on the first tick.
		if(fadeinBit > 0 && Util.GetTrans(transform) < MAX_TRANS){
			Util.SetTrans(transform, Mathf.Min(Util.GetTrans(transform) + fadeinBit, MAX_TRANS));
			
			return true;
		}
		
		if(fadeinBit < 0 && Util.GetTrans(transform) > MIN_TRANS){
			Util.SetTrans(transform, Mathf.Max(Util.GetTrans(transform) + fadeinBit, MIN_TRANS));
			return true;
		}
		stop(null);
		return false;
	}
	
	protected override void onStart() {
		if(fadeinBit == 0){
			onStop();
		}
	}
	
	protected override bool onStop() {
		return true;
	}
}
