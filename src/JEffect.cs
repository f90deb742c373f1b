/*
 * Base class for per-object effects driven by EffectManager. start records startTime and calls
 * onStart. Each run() first waits out startDelay, then calls onRunning once per call. A subclass
 * ends itself by calling stop, which calls onStop, notifies the listener, and has EffectManager
 * unregister and destroy the component.
 */
using UnityEngine;
using System;

/**
 * 시공간적 방법을 이용하여 오브젝트의 위치 값을 계산하여 표시합니다. 
 * 이펙트 효과를 클래스를 상속으로 처리하는것보다는 응용성이 높습니다. 
 * */
public abstract class JEffect : MonoBehaviour{
	private static int effectIdx = 0;
	private bool running = false;
	private bool runningAfterDelay = false;
	protected DateTime startTime;
	protected DateTime endTime;
	protected int startDelay = 0;
	
	protected JEffectListener effectListener;
	protected int gsec = 0;

	public void Init(){
		Init(null);
	}

	public void Init(string name){
		if(name == null || name.Trim().Equals("")){
			// The counter is static and shared by all effects, and the prefix is JEffect even for
			// subclasses, giving names like JEffect_0, JEffect_1.
			name = typeof(JEffect).Name + "_" + (effectIdx++);
		}
		this.name = name;
	}
	
	public void setName(string name){
		this.name = name;
	}
	
	public string getName(){
		return this.name;
	}
	
	public bool hasName(string name){
		return getName() != null && getName().Equals(name);
	}

	public bool isRunning(){
		return running;
	}

	public bool start(){
		gsec = 0;
		startTime = DateTime.Now;
		onStart();
		running = true;
		return true;
	}
	
	public bool stop(string command = null){
		running = false;
		runningAfterDelay = false;
		endTime = DateTime.Now;
		onStop();
		if(effectListener != null){
			effectListener.onEffectStop(this, command);
		}
		// Destroy takes effect at the end of the frame, so the caller's remaining code still runs;
		// the subclasses return false right after calling stop.
		Singleton<EffectManager>.Instance.RemoveEffect(this.gameObject, this);
		return true;
	}

	protected abstract void onStart();
	protected abstract bool onRunning();
	
	/** effect가 중단될 때 호출됩니다. */
	protected virtual bool onStop() {
		return false;
	}

	public bool run(){		
		// The call that sees startDelay elapse only sets the flag, so onRunning first runs on the
		// next call, even with startDelay 0. ProcessEffects ignores the returned bool.
		if(runningAfterDelay){			
			gsec++;
			return onRunning();
		}
		else if(running && !runningAfterDelay){
			if((DateTime.Now - startTime).TotalMilliseconds >= startDelay){
				runningAfterDelay = true;
				return false;
			}
		}
		return false;
	}
	
	public void setEffectListener(JEffectListener listener){
		if(listener == null){
			throw new ArgumentException("EffectListener is null.");
		}
		this.effectListener = listener;
	}
	
	public JEffect withListener(JEffectListener listener){
		setEffectListener(listener);
		return this;
	}
	
	public void setStartDelay(int startDelay){
		this.startDelay = startDelay;
	}
	
	public bool equals(JEffect ef){
		// Two effects match when their runtime type names are equal and their names are equal.
		return this.GetType().Name.Equals(ef.GetType().Name) && ef != null && ef.getName() != null && hasName(ef.getName());
	}

	public override string ToString (){
		return this.name + ", isRunning=" + isRunning();
	}

	/**
	 * 해당 객체의 위치조정등의 정보를 이외에도 객체에서 발생하는 정보를 모두 gameObject가 가지는 객체로 복사합니다. 
	 * 하위 클래스에서 반드시 구현하셔야 합니다. 
	 * */
	public virtual JEffect copy(GameObject gameObject){
		throw new ArgumentException("아직 구현전입니다. 하위클래스에서 반드시 구현해주세요.");
	}
}
