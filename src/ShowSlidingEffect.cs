using UnityEngine;

/// <summary>
/// Shows an object by sliding it in from one screen to the right onto its place, as a floating
/// object comes in.
/// </summary>
public class ShowSlidingEffect : LandingToEffect{
	/// <summary>
	/// x, y is the place to land on; the object is moved off to the right at once.
	/// </summary>
	public ShowSlidingEffect Init(float x, float y){
		Util.SetLocalPosition(transform, x + TagPlayer.SCREENX, y);
		Init(EffectType.SHOW_SLIDING.getName(), x, y, 0.15f);
		return this;
	}

	protected override bool onRunning() {
		// While a start delay keeps the object hidden it waits off screen, so the slide is seen.
		if(gameObject.activeSelf == false){
			return true;
		}
		return base.onRunning();
	}
}
