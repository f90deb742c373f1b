/*
 * Builds a background object. It creates a named GameObject under the given parent transform and
 * attaches a sprite loaded from the file. It then applies the type, layer, position, motion and
 * frame settings through setObject.
 */
using UnityEngine;

/**
	배경 object
*/
public class BackgroundObject : JGameObject {
	//tipIcon		filename=icon_tip.png, type=img, layer=6.0, x=1340.20, y=1950.7, motion=2, frame=10	
	public static BackgroundObject make(string objName, Transform jcontext, string filename, int type, float layer, float x, float y, int motion, int frame){
		BackgroundObject obj = new GameObject(objName).AddComponent<BackgroundObject>();
		obj.transform.SetParent(jcontext);
		JSprite bgimg = JSprite.make(obj.gameObject, filename);
		obj.setObject(bgimg, type, layer, x, y, motion, frame);
		return obj;
	}
}
