/*
 * Plays a sprite frame loop on this object's UI Image through SpriteManager and counts completed
 * loops. When the frame wraps to 0, the highest frame seen is held for animation_wait
 * milliseconds, then the frame is reset to 0 and the loop counted. After loop_cnt loops the last
 * frame stays showing and the effect stops; a loop_cnt of 0 loops until stopped elsewhere.
 */
using UnityEngine;
using System;

public class FrameLoopEffect : JEffect{
	private float frame_speed;
	private int loop_cnt;
	private int animation_wait = 0;
		
	private float max_frame = 0f;
	private int current_loop = 0;
	private bool isFrameEnd = false;
	private DateTime frameEndTime;
	
	private UnityEngine.UI.Image visualObject;

	public FrameLoopEffect Init(string name, float frame_speed, int loop_cnt, int animation_wait){
		Init(name);
		// The Image is read here, so the component must already sit on an object that carries one.
		visualObject = gameObject.GetComponent<UnityEngine.UI.Image> ();

		this.frame_speed = System.Math.Abs(frame_speed);
		this.loop_cnt = loop_cnt;
		this.animation_wait = animation_wait;
		return this;
	}
	
	protected override bool onRunning(){
		// Without an Image, every tick returns false but the effect is never stopped.
		if(visualObject == null){
			return false;
		}
		
		SpriteManager.Instance.AddFrameLoop(visualObject, frame_speed);
		if(SpriteManager.Instance.GetFrame(visualObject) > max_frame){
			max_frame = SpriteManager.Instance.GetFrame(visualObject);
		}
		if(isFrameEnd == false && SpriteManager.Instance.GetFrame(visualObject) == 0){
			SpriteManager.Instance.SetFrame(visualObject, max_frame, true);
			isFrameEnd = true;
			frameEndTime = DateTime.Now;
		}
		else if(isFrameEnd){
			if((DateTime.Now - frameEndTime).TotalMilliseconds > animation_wait){
				SpriteManager.Instance.SetFrame(visualObject, 0, true);
				isFrameEnd = false;
				current_loop++;
			}
		}
		
		if(loop_cnt != 0 && loop_cnt <= current_loop){
			SpriteManager.Instance.SetFrame(visualObject, max_frame, true);
			stop(null);
			return false;
		}
		return true;
	}

	protected override void onStart() {
	}
}
