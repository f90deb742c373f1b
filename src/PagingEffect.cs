using UnityEngine;
using System;

/// <summary>
/// Moves an object in a straight line to a target in a fixed time: one item's share of a paging
/// step, so all items of a group arrive together.
/// </summary>
public class PagingEffect : JEffect{
	private float fromx;
	private float fromy;
	private float targetx;
	private float targety;
	private float pagingTime;

	/// <summary>
	/// pagingTime is in seconds, counted from the effect's start.
	/// </summary>
	public PagingEffect Init(string name, float targetx, float targety, float pagingTime){
		Init(name);
		this.fromx = Util.GetX(transform);
		this.fromy = Util.GetY(transform);
		this.targetx = targetx;
		this.targety = targety;
		this.pagingTime = Math.Abs(pagingTime);
		return this;
	}

	protected override bool onRunning() {
		float t = pagingTime == 0 ? 1 : (float)((DateTime.Now - startTime).TotalSeconds / pagingTime);
		// The last step lands exactly on the target before the effect ends.
		if(t >= 1){
			Util.SetLocalPosition(transform, targetx, targety);
			stop(null);
			return false;
		}
		Util.SetLocalPosition(transform, Mathf.Lerp(fromx, targetx, t), Mathf.Lerp(fromy, targety, t));
		return true;
	}

	protected override void onStart() {
	}
}
