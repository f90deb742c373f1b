/*
 * Holds two flags for EffectManager.AddEffect: whether to start the effect on adding, and whether
 * to add it even when an equal one exists. DEFAULT starts the effect and deduplicates.
 */
using UnityEngine;

public class EffectOptions{	
	public static readonly EffectOptions DEFAULT = new EffectOptions(true, false);
	private bool isStart;
	private bool mustAdd;
	
	public bool IsStart(){
		return this.isStart;
	}
	
	public bool isMustAdd(){
		return this.mustAdd;
	}
	
	public EffectOptions(bool isStart, bool mustAdd){		
		this.isStart = isStart;
		this.mustAdd = mustAdd;
	}
}
