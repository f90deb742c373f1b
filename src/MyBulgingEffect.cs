using UnityEngine;

/// <summary>
/// One light squash-and-stretch cycle, the bulge a tapped image gives.
/// </summary>
public class MyBulgingEffect : BulgingEffect{
	/// <summary>
	/// Widens to 1.1, then flattens to 0.9, at 0.02 a frame, once.
	/// </summary>
	public new MyBulgingEffect Init(string name){
		Init(name, 1.1f, 0.9f, 0.02f, 1);
		return this;
	}
}
