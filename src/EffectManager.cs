/*
 * Keeps a registry of effect components per GameObject and drives them. AddEffect attaches an
 * effect and may start it, but skips it when an equal one (same type and name) is already
 * registered, unless the options force adding. ProcessEffects then runs one step of each running
 * effect. JEffect.stop calls RemoveEffect, which unregisters and destroys the component, so
 * effects remove themselves while being processed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectManager : Singleton<EffectManager>{
	/** Effect 검색을 위한 object key 목록*/
	private Dictionary<GameObject, List<JEffect>> effect_list = new Dictionary<GameObject, List<JEffect>>();
	
	private Dictionary<GameObject, List<JEffect>> update_list = null;

	/// <summary>
	/// Creates an empty list on first lookup, so merely asking registers the object as a key.
	/// </summary>
	public List<JEffect> GetEffectList(GameObject obj){
		if(effect_list.ContainsKey(obj) == false){
			effect_list[obj] = new List<JEffect>(3);
		}
		return effect_list[obj];
	}

	public EffectManager(){
	}

	private object lockObject = new object();

	public bool AddEffect(GameObject obj, JEffect effect){
		return AddEffect(obj, effect, EffectOptions.DEFAULT);
	}

	public bool AddEffect(GameObject obj, JEffect ef, EffectOptions options){
		lock(lockObject){
			if(ef == null){
				throw new ArgumentException("Effect is null");
			}
			if(options == null){
				throw new ArgumentException("EffectOptions is null");
			}
			GetEffectList(obj);
			
			JEffect exist_effect = null;
			
			// Duplicates are found with JEffect.equals; when one exists, nothing is attached and
			// false is returned.
			if(options.isMustAdd() == false){
				foreach(JEffect eff in effect_list[obj]){
					if(eff.equals(ef)){
						exist_effect = eff;
						break;
					}
				}
			}
			if(exist_effect == null){
				Util.AddComponent<JEffect>(obj, ef);
				effect_list[obj].Add(ef);
				if(options.IsStart()){
					ef.start();
				}
				return true;
			}
			return false;
		}
	}

	/// <summary>
	/// Attaches a fresh component and registers it with the default options, which start it at
	/// once. Callers such as MoveEffect.copy call Init on the returned instance afterwards. ret is
	/// returned even when registration finds an equal effect and returns false.
	/// </summary>
	public T AddEffect<T>(GameObject obj) where T : JEffect{
		var ret = obj.AddComponent<T>(); 
		AddEffect(obj, ret);
		return ret;
	}

	public void RemoveEffect(GameObject obj, JEffect effect){
		if(effect_list.ContainsKey(obj)){
			effect_list[obj].Remove(effect);
			if(effect_list[obj].Count == 0){
				effect_list.Remove(obj);
			}
		}
		GameObject.Destroy(effect);
	}
	
	public void RemoveEffect(GameObject obj, string name){
		JEffect ef = FindEffect (obj, name);
		if(ef != null) {
			RemoveEffect(obj, ef);
		}
	}

	public JEffect FindEffect (GameObject obj, string effect){
		if(effect_list.ContainsKey(obj) == false){
			return null;
		}
		int index = effect_list[obj].FindIndex((JEffect eff) => eff.hasName(effect));
		if(index != -1) {
			return effect_list[obj][index];
		}
		return null;
	}


	/// <summary>
	/// Drops only the registry entry; the effect components stay on the object.
	/// </summary>
	public void RemoveObject(GameObject obj){
		if(effect_list.ContainsKey(obj)){
			effect_list[obj].Clear();
			effect_list.Remove(obj);
		}
	}
	
	public void ProcessEffects(){
		// Both the dictionary and each list are copied because running an effect may call stop,
		// which edits effect_list through RemoveEffect.
		Dictionary<GameObject, List<JEffect>> shadow_effect_list = new Dictionary<GameObject, List<JEffect>>(effect_list);
		
		foreach(KeyValuePair<GameObject, List<JEffect>> list in shadow_effect_list){
			GameObject obj = list.Key;
			
			// Destroyed Unity objects compare equal to null, so their leftover entries are
			// skipped.
			if(obj == null){
				continue;
			}

			List<JEffect> effs = new List<JEffect>(list.Value);
			for(int j = 0 ; j < effs.Count ; j++){
				JEffect eff = effs[j];
				if(eff.isRunning()){
					eff.run();
				}
			}
		}
	}
}
