/*
 * Moves the object toward a target with a speed proportional to the remaining distance, so the
 * motion slows as it lands. Targets are nullable, where null keeps the object's current
 * coordinate, and onStart resolves them into tx and ty. Nothing moves until the four-argument with
 * has set initialized.
 */
using UnityEngine;

public class LandingToEffect : JEffect{
	public const int RACING_CAR = 0;
	public const int CAR = 1;
	public const int GROWUP = 2;
		
	protected float? targetx = null;
	protected float? targety = null;
	protected float speed_percent;
		
	protected float tx;
	protected float ty;
	protected float minimum_speed;
	bool initialized = false;
	
	public void Init(string name, float targetx, float targety, float speed_percent){
		Init(name);
		with(targetx, targety, speed_percent, 1);
	}

	public LandingToEffect with(float targetx, float targety, float speed_percent, float minimum_speed){
		this.targetx = targetx;
		this.targety = targety;
		this.speed_percent = Mathf.Abs(speed_percent);
		this.minimum_speed = Mathf.Abs(minimum_speed);
		if(this.minimum_speed == 0){
			this.minimum_speed = 1;
		}
		
		initialized = true;
		// with calls onStart itself, so tx and ty are resolved even when start() ran earlier, as
		// happens with EffectManager.AddEffect<T>.
		onStart();
		return this;
	}

	public override string ToString (){
		return "name=" + getName() + ", targetx=" + targetx + ", targety=" + targety + ", speed_percent=" + speed_percent + ", minimum_speed=" + minimum_speed;
	}
	
	/// <summary>
	/// These setters change only targetx and targety; tx and ty follow only when onStart runs
	/// again.
	/// </summary>
	public LandingToEffect with(float targetx, float targety){
		this.targetx = targetx;
		this.targety = targety;
		return this;
	}
	
	public LandingToEffect withX(float targetx){
		this.targetx = targetx;
		targety = null;
		return this;
	}
	
	public LandingToEffect withY(float targety){
		targetx = null;
		this.targety = targety;
		return this;
	}

	protected override bool onRunning() {
		if(!initialized){
			return true;
		}
		
		// Example: 100 units away with speed_percent 0.1, the object moves 10 this tick; at 5
		// units the 0.5 is raised to minimum_speed 1.
		float speed = Vector2.Distance(new Vector2(Util.GetX(transform), Util.GetY(transform)), new Vector2(tx, ty)) * speed_percent;
		speed = Mathf.Max(speed, minimum_speed);
		Util.MoveToPos(transform, tx, ty, speed);
		// Stopping needs exact equality, so it relies on Util.MoveToPos placing the object exactly
		// on the target.
		if(Util.GetX(transform) == tx && Util.GetY(transform) == ty){
			stop(null);
			return false;
		}

		return true;
	}
	
	protected override void onStart() {
		if(initialized == false){
			return;
		}
		
		if(targetx == null){
			tx = Util.GetX(transform);
		}
		else{
			tx = (float)targetx;
		}
		if(targety == null){
			ty = Util.GetY(transform);
		}
		else{
			ty = (float)targety;
		}
	}
	
	protected override bool onStop() {
		return false;
	}
}
