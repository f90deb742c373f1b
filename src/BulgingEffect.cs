/*
 * Animates a squash-and-stretch pulse on the transform's scale, one step per onRunning tick. The
 * mode field walks a cycle: current rises from 1 to the width peak, falls back to 1, drops to the
 * height floor, then rises to 1 again. At that point the cycle either repeats or the effect stops.
 * Each tick, the change in current is added to the X scale and subtracted from the Y scale, so
 * widening always comes with flattening.
 */
using UnityEngine;
using System;

public class BulgingEffect : JEffect{
	protected const int MODE_STOP = 0;
	protected const int MODE_WIDTH_EXPANDING = 1;
	protected const int MODE_WIDTH_CONTRACT = 2;
	protected const int MODE_HEIGHT_EXPAND = 3;
	protected const int MODE_HEIGHT_CONTRACT = 4;

	public const int POWER_WEAK = 0;
	public const int POWER_MIDDLE = 1;
	public const int POWER_STRONG = 2;

	protected float scale_width_expand;
	protected float scale_height_expand;
	protected float scale_speed = (float)Math.Abs(0.01);
	protected int? effect_max_time = null;
	
	protected int mode;
	protected float current;
	protected float last_current;
	protected float init_scalex;
	protected int runtimes;

	/// <summary>
	/// The peak is forced to at least 1 and the floor to at most 1. effect_max_time counts full
	/// cycles because runtimes starts at 1: a value of 2 stops after the second cycle, and 0 or 1
	/// after the first.
	/// </summary>
	public BulgingEffect Init(string name, float scale_max_expand, float scale_min_expand, float scale_speed, int effect_max_time){
		Init(name);
		this.scale_width_expand = Math.Max(Math.Abs(scale_max_expand), 1);
		this.scale_height_expand = Math.Min(Math.Abs(scale_min_expand), 1);
		this.effect_max_time = effect_max_time;
		this.scale_speed = scale_speed;
		
		return this;
	}
	
	protected override bool onRunning() {
		gsec++;
		if(mode == MODE_WIDTH_EXPANDING){
			current = current + scale_speed;
			// Below the midpoint the step grows by half. Example: with peak 1.2 and speed 0.01 the
			// midpoint is 1.1, so the first tick goes from 1 to 1.015.
			if(current <= (scale_width_expand+1)/2){
				current = current + scale_speed * 0.5f;
			}
			if(current >= scale_width_expand){
				current = scale_width_expand;
				mode = MODE_WIDTH_CONTRACT;
			}
		}
		else if(mode == MODE_WIDTH_CONTRACT){				
			current = current - scale_speed;
			if(current <= (scale_width_expand+1)/2){
				current = current + scale_speed * 0.5f;
			}
			// Hands over to the height phase once current is at or below 1, without clamping it to
			// 1.
			if(current <= 1){
				mode = MODE_HEIGHT_EXPAND;
			}			
		}
		else if(mode == MODE_HEIGHT_EXPAND){				
			current = current - scale_speed;
			if(current <= (scale_height_expand+1)/2){
				current = current - scale_speed * 0.5f;
			}
			if(current <= scale_height_expand){
				current = scale_height_expand;
				mode = MODE_HEIGHT_CONTRACT;
			}
			
		}
		else if(mode == MODE_HEIGHT_CONTRACT){				
			current = current + scale_speed;
			if(current <= (scale_height_expand+1)/2){
				current = current - scale_speed * 0.5f;
			}
			if(current >= 1){
				current = 1;
				if(effect_max_time != null && runtimes >= (int)effect_max_time){
					mode = MODE_STOP;
					stop(null);
					return false;
				}
				else{
					mode = MODE_WIDTH_EXPANDING;
					runtimes++;
				}
			}
		}		
		Util.SetScaleXY(transform, transform.localScale.x + (current - last_current), transform.localScale.y - (current - last_current));

		last_current = current;
		return true;
	}
	
	protected override void onStart() {
		transform.localScale = Vector3.one;
		mode = MODE_WIDTH_EXPANDING;
		current = 1;
		runtimes = 1;
		last_current = 1;
		init_scalex = transform.localScale.x;
	}
}
