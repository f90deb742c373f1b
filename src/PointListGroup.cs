/*
 * Keeps point lists and answers lookups by name. The first list with that name wins, and misses
 * give a zero vector or a null card number rather than an error.
 */
using System.Collections.Generic;
using UnityEngine;

/**
 * PointListGroup
 */
public class PointListGroup  {
	
	private List<PointList> list = new List<PointList>();
	
	// method
	
	public int getCnt() {
		return this.list.Count;
	}
	
	public void add(PointList pointList) {
		this.list.Add(pointList);
	}
	
	public bool remove(PointList pointList) {
		return this.list.Remove(pointList);
	}
	
	public Vector2 getPoint(string name, int seq) {
		PointList pl = getPointList(name);
		if (pl == null) return new Vector2();
		// An index outside 0..Count-1 also yields the zero vector, so a missing point and a real
		// (0,0) look the same.
		if (seq < 0 || seq >= pl.Count) return new Vector2();
		
		return pl[seq];
	}
	
	public int? getCardnum(string name) {
		PointList pl = getPointList(name);
		if (pl == null) return null;
		
		return pl.getCardnum();
	}
	
	public PointList getPointList(string name) {
		foreach (PointList item in this.list) {
			if (item != null && item.getName().Equals(name)) {
				return item;
			}
		}
		return null;
	}
}
