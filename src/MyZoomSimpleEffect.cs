using UnityEngine;

/// <summary>
/// ZoomSimpleEffect to one scale on both axes at a fixed speed, remembering whether it zooms in or
/// back out.
/// </summary>
public class MyZoomSimpleEffect : ZoomSimpleEffect{
	// Scale change per frame: from 1 to 1.15 takes 15 frames.
	private const float ZOOM_SPEED = 0.01f;
	private bool zoomIn;

	public MyZoomSimpleEffect Init(string name, float target_scale, bool zoomIn){
		Init(name, target_scale, ZOOM_SPEED);
		this.zoomIn = zoomIn;
		return this;
	}

	public bool isZoomIn(){
		return zoomIn;
	}
}
