/*
 * A named list of 2D points with a card number, found by name through PointListGroup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointList : List<Vector2> {
	// value members
	private string name;
	private int cardnum;
	private float scale;
	
	// constrc
	
	public PointList()
	: this(null, 0) { }
	
	public PointList(string name, int cardnum)
	: base() {
		this.name = name;
		this.cardnum = cardnum;
	}
	
	// method
	public string getName() { return this.name; }
	
	public int getCardnum() { return this.cardnum; }

	/// <summary>
	/// Integer coordinates are widened to floats in the stored Vector2.
	/// </summary>
	public void add(int x, int y) {
		base.Add(new Vector2(x, y));
	}
}
