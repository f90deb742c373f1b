/*
 * A mutable holder for an integer position and a label. toString formats it like {x=10, y=20,
 * label=A}, as an ordinary method separate from ToString.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuizItem {

	private int x;
	private int y;
	private string label;
	
	public QuizItem(int x, int y, string label) {
		this.x = x;
		this.y = y;
		this.label = label;
	}
	
	public int getX() {
		return this.x;
	}
	
	public void setX(int vx) {
		this.x = vx;
	}
	
	public int getY() {
		return this.y;
	}
	
	public void setY(int vy) {
		this.y = vy;
	}

	public string getLabel() {
		return this.label;
	}
	
	public void setLabel(string label) {
		this.label = label;
	}

	public string toString() {
		return "{x="+x+", y="+y+", label="+label+"}";
	}
}
