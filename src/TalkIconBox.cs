/******************************************************************************
 * 
 * 말풍선 class. 
 * 
 */

using System.Collections.Generic;
using System.Runtime.CompilerServices;

/// <summary>
/// Gives each distinct icon path a stable index in first-seen order. Null is stored as "".
/// </summary>
public class TalkIconBox {
	
	List<string> icons = new List<string>();
	
	[MethodImpl(MethodImplOptions.Synchronized)]
	public int add(string icon) {
		if(icon==null) icon="";
		for(int i=0;i<icons.Count;i++) {
			if(icons[i].Equals(icon)) {
				return i;
			}
		}
		icons.Add(icon);
		return icons.Count-1;
	}
	
	public void clean() {
		this.icons.Clear();
	}

	public int size() {
		return icons.Count;
	}
}
