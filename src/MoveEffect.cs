/*
 * Moves the object toward a target at a speed that changes by acceleration each tick and never
 * drops below min_speed. Targets are either absolute coordinates or Libs.SignedFloat values that
 * onStart turns into coordinates from the current position. Reaching the target sets waitToStop,
 * and the effect stops on the next tick that still finds the object there.
 */
using UnityEngine;
using System;

/** MoveEffect의 기능을 updater를 이용하여 처리합니다. 원본과 다른점은 스피드가 0이하가 될 수 없습니다. */
public class MoveEffect : JEffect{
	protected float targetx;
	protected float targety;
	protected float speed;
	protected float acceleration;
	protected float min_speed = 0f;
	public bool waitToStop = false;
	
	protected Libs.SignedFloat signed_targetx;
	protected Libs.SignedFloat signed_targety;

	public MoveEffect Init(string name, float targetx, float targety, float speed, float acceleration){
		// Overloads without min_speed use 0.1; with turns a zero min_speed into 1.
		return Init(name, targetx, targety, speed, acceleration, 0.1f);
	}
	
	public MoveEffect Init(string name, float targetx, float targety, float speed, float acceleration, float min_speed){
		Init(name);
		return with(targetx, targety, speed, acceleration, min_speed);
	}
	
	public MoveEffect Init(string name, Libs.SignedFloat targetx, Libs.SignedFloat targety, float speed, float acceleration){
		Init(name);
		return with(targetx, targety, speed, acceleration, 0.1f);
	}

	public MoveEffect Init(string name, Libs.SignedFloat targetx, Libs.SignedFloat targety, float speed, float acceleration, float min_speed){
		Init(name);
		return with(targetx, targety, speed, acceleration, min_speed);
	}

	public MoveEffect with(float targetx, float targety, float speed, float acceleration, float min_speed){
		this.targetx = targetx;
		this.targety = targety;
		this.speed = Math.Abs(speed);
		this.acceleration = acceleration;
		this.min_speed = Math.Abs(min_speed);
		if(this.min_speed == 0){
			this.min_speed = 1;
		}
		return this;
	}
	
	/// <summary>
	/// This overload leaves targetx and targety unchanged; they are set only in onStart, so start
	/// must come after with for the move to aim at the resolved point.
	/// </summary>
	public MoveEffect with(Libs.SignedFloat signed_targetx, Libs.SignedFloat signed_targety, float speed, float acceleration, float min_speed){
		this.signed_targetx = signed_targetx;
		this.signed_targety = signed_targety;
		this.speed = Math.Abs(speed);
		this.acceleration = acceleration;
		this.min_speed = Math.Abs(min_speed);
		if(this.min_speed == 0){
			this.min_speed = 1;
		}
		return this;
	}
	
	protected override bool onRunning() {
		Util.MoveToPos(transform, targetx, targety, speed);		
		if(Util.GetX(transform) == targetx && Util.GetY(transform) == targety){
			// waitToStop is public and never reset here, so if it is already true the effect stops
			// on its first tick at the target.
			if(waitToStop){
				stop(null);
				return false;
			}
			else{
				waitToStop = true;
			}
		}
		
		// Example: speed 5, acceleration -2 and min_speed 0.1 move the object by 5, 3 and 1, then
		// by 0.1 on every later tick.
		speed = speed + acceleration;
		if(speed < min_speed){
			speed = min_speed;
		}
		
		return true;
	}
	
	protected override void onStart() {
		if(signed_targetx != null && signed_targety != null){
			targetx = signed_targetx.caculate(Util.GetX(transform));
			targety = signed_targety.caculate(Util.GetY(transform));
		}
	}
	
	protected override bool onStop() {
		return false;
	}
	
	/// <summary>
	/// Registers a new MoveEffect on the given object under the same name, passing the current
	/// speed, which acceleration may have changed since Init.
	/// </summary>
	public override JEffect copy (GameObject gameObject){	 
		if(signed_targetx != null && signed_targety != null){
			return Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(gameObject).Init(getName(), signed_targetx, signed_targety, speed, acceleration, min_speed);
		}
		else{
			return Singleton<EffectManager>.Instance.AddEffect<MoveEffect>(gameObject).Init(getName(), targetx, targety, speed, acceleration, min_speed);
		} 
	}
}
