using UnityEngine;

/**
	이미지를 버튼으로 출력하는 객체
*/
public class ImageButtonObject : JButtonObject{
	public ImageButtonObject() : base() {}
}
