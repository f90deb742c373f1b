using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Libs;

/// <summary>
/// Positions here are in a top-left origin space on a 1280×720 canvas with y pointing down; local
/// positions are centre-origin with y up, hence the 640 and 360 offsets.
/// </summary>
public static class Util
{
	/// <summary>
	/// RectTransform → Agent → x
	/// </summary>
	public static float GetX(this Transform transform)
	{
		// Example: local x of -640 gives 0, the left edge.
		return transform.localPosition.x + 640;
	}
	
	/// <summary>
	/// RectTransform → Agent → y
	/// </summary>
	public static float GetY(this Transform transform)
	{
		// Example: local y of 360 gives 0, the top edge.
		return -transform.localPosition.y + 360;
	}

	/// <summary>
	/// RectTransform → Agent → angle
	/// </summary>
	public static void SetAngle(Transform transform, float angle)
	{
		transform.localEulerAngles = new Vector3(0, 0, angle);
	}

	/// <summary>
	/// RectTransform → Agent → x
	/// </summary>
	public static void SetX(this Transform transform, float x)
	{
		Vector2 pos = transform.localPosition;
		pos.x = -640 + x;
		transform.localPosition = pos;
	}
	/// <summary>
	/// RectTransform → Agent → y
	/// </summary>
	public static void SetY(this Transform transform, float y)
	{
		Vector2 pos = transform.localPosition;
		pos.y = 360 - y;
		transform.localPosition = pos;
	}
	
	public static void SetScaleX(Transform transform, float x)
	{
		Vector3 scale = transform.localScale;
		scale.x = x;
		transform.localScale = scale;
	}
	public static void SetScaleY(Transform transform, float y)
	{
		Vector3 scale = transform.localScale;
		scale.y = y;
		transform.localScale = scale;
	}
	public static void SetScaleXY(Transform transform, float x, float y)
	{
		transform.localScale = new Vector3(x, y, transform.localScale.z);
	}

	/// <summary>
	/// RectTransform → Agent → x
	/// </summary>
	public static void SetScaleX(RectTransform transform, float x)
	{
		var pos = transform.sizeDelta;
		pos.x = x;
		transform.sizeDelta = pos;
	}

	/// <summary>
	/// RectTransform → Agent → y
	/// </summary>
	public static void SetScaleY(RectTransform transform, float x)
	{
		var pos = transform.sizeDelta;
		pos.y = x;
		transform.sizeDelta = pos;
	}

	/// <summary>
	/// RectTransform → Agent → x, y
	/// </summary>
	public static void SetScaleXY(RectTransform transform, float x, float y)
	{
		transform.sizeDelta = new Vector2(x, y);
	}

	/// <summary>
	/// RectTransform → LocalPosition-Relative x, y
	/// </summary>
	public static void SetLocalPosition(this Transform transform, float x, float y)
	{
		transform.localPosition = new Vector2(-640 + x, 360 - y);
	}

	/// <summary>
	/// RectTransform → LocalPosition-Relative x, y
	/// </summary>
	public static void MoveToPos(Transform transform, float x, float y, float speed)
	{
		// Moves each axis at most speed units per call toward the target without overshooting,
		// e.g. from 100 toward 105 at speed 10 lands on 105.
		float xTarget = Clamp(speed, GetX(transform), x); 
		float yTarget = Clamp(speed, GetY(transform), y); 
		SetLocalPosition(transform, xTarget, yTarget);
	}

	private static float Clamp(float value, float from, float to)
	{
		if (from < to) {
			return Mathf.Clamp(from + value, from, to);
		} else {
			// Mirrors the forward case when moving down: from 105 toward 100 at speed 3 gives 105
			// - (103 - 100) = 102.
			return from - (Mathf.Clamp(to + value, to, from) - to);
		}
	}

	public static float GetTrans(Transform transform)
	{
		// Reads the alpha of the first graphic found in this object or its children; with none
		// found the item counts as fully opaque.
		var images = transform.GetComponentsInChildren<MaskableGraphic>();
		if (images.Length > 0)
			return images[0].color.a;
		else
			return 1;
	}

	public static void SetTrans(Transform transform, float trans)
	{
		var images = transform.GetComponentsInChildren<MaskableGraphic>();
		for(int i=0; i<images.Length; i++)
		{
			var color = images[i].color;
			color.a = trans;
			images[i].color = color;
		}
	}

	/// <summary>
	/// RectTransform → LocalPosition-Relative x, y
	/// </summary>
	public static void SetLocalPositionWithActive(Transform transform, float x, float y, bool active = false)
	{
		SetLocalPosition(transform, x, y);
		transform.gameObject.SetActive(active);
	}

	/// <summary>
	/// x 값의 위치로 보정함.
	/// </summary>
	public static float CalcX(RectTransform rectTransform, float x)
	{
		var rextRect = rectTransform.rect;
		rextRect.Set(x, rectTransform.rect.y, rectTransform.rect.width, rectTransform.rect.height);

		return x;
	}
	
	/// <summary>
	/// y 값의 위치로 보정함.
	/// </summary>
	public static float CalcY(RectTransform rectTransform, float y)
	{
		return GameInfo.Instance.ScreenY - y;
	}

	/// <summary>
	/// 해당 Component의 부모를 설정함.
	/// </summary>
	public static T SetParent<T>(Transform parent, T component) where T : Component
	{
		//부모 Transform이 이미 있다면 복사 후 부모 설정.
		if (component.transform.parent != null)
		{
			component = CopyComponent(component);
		}

		component.transform.parent = parent;
		return component;
	}

	/// <summary>
	/// 해당 컴포넌트를 연결함.
	/// </summary>
	public static void AddComponent<T>(GameObject dest, T origin) where T : Component
	{
		// Does nothing when source and destination are the same object or the destination already
		// has a component of that type.
		if (dest.gameObject.Equals(origin.gameObject) || dest.GetComponent<T>() != null)
		{
			return;
		}

		var type = origin.GetType();
		var component = dest.AddComponent(type) as T;

		// Only fields declared on the component's own class are copied, not inherited ones; the
		// copy is shallow, so reference fields are shared with the source.
		foreach (var f in type.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static))
		{
			if (f.IsStatic)
				continue;
			f.SetValue(component, f.GetValue(origin));
		}
	}

	/// <summary>
	/// 해당 컴포넌트를 복사함. GameObject도 같이 생성.
	/// </summary>
	public static T CopyComponent<T>(T original) where T : Component
	{
		T target = UnityEngine.Object.Instantiate(original);
		System.Type typeOriginal = original.GetType();

		foreach (var f in typeOriginal.GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static))
		{
			if (f.IsStatic)
				continue;
			f.SetValue(target, f.GetValue(original));
		}

		target.transform.localPosition = Vector3.zero;
		return target;
	}

	/// <summary>
	/// Component 를 생성하고 부모가 있다면 연결함.
	/// </summary>
	public static T MakeComponent<T>(string objectName, Transform parent = null) where T : MonoBehaviour
	{
		T component = new GameObject(objectName).AddComponent<T>();

		if (parent != null)
		{
			component.transform.SetParent(parent);
		}

		//스케일 초기화
		component.transform.localScale = Vector3.one;

		return component;
	}

	public static GameObject MakeGameObject(string objectName, Transform parent = null)
	{
		GameObject component = new GameObject(objectName);

		if (parent != null)
		{
			component.transform.SetParent(parent);
		}

		//스케일 초기화
		component.transform.localScale = Vector3.one;

		return component;
	}

	/// <summary>
	/// GameObject 를 생성하고 부모가 있다면 연결함.
	/// </summary>
	public static T MakeGameObject<T>(T gameObject, Transform parent = null) where T : MonoBehaviour
	{
		T component = UnityEngine.MonoBehaviour.Instantiate(gameObject);

		if (parent != null)
		{
			component.transform.SetParent(parent);
		}

		return component;
	}

	/// <summary>
	/// 오브젝트 위치정렬
	/// </summary>
	public static void PutObject(RectTransform transform, float x, float y, bool sizing = false)
	{
		// Activates the object before placing it. With sizing, x and y are taken as the top-left
		// corner and shifted by half the size to the centre.
		DrawObject(transform);
		if (sizing)
		{
			x = x + transform.sizeDelta.x * 0.5f;
			y = y + transform.sizeDelta.y * 0.5f;
		}
		SetLocalPosition(transform, x, y);
	}

	/// <summary>
	/// 오브젝트 위치정렬
	/// </summary>
	public static void PutObject(RectTransform transform, Vector2 pos)
	{
		DrawObject(transform);
		SetLocalPosition(transform, pos.x, pos.y);
	}

	/// <summary>
	/// 해당 오브젝트를 Active 또는 이전 상태로 설정.
	/// </summary>
	public static bool DrawObject(GameObject obj, bool draw = true)
	{
		if (draw)
		{
			if (obj != null && obj.activeSelf == false)
			{
				obj.SetActive(true);
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (obj != null && obj.activeSelf)
		{
			obj.SetActive(false);
		}

		return false;
	}

	/// <summary>
	/// 해당 오브젝트를 Active 또는 이전 상태로 설정.
	/// </summary>
	public static bool DrawObject(Component obj, bool draw = true)
	{
		if (draw)
		{
			if (obj != null && obj.gameObject.activeSelf == false)
			{
				obj.gameObject.SetActive(true);
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (obj != null && obj.gameObject.activeSelf)
		{
			obj.gameObject.SetActive(false);
		}

		return false;
	}

	/// <summary>
	/// 해당 사항이 같은가.
	/// </summary>
	public static bool CheckEqualObject(Component obj1, GameObject obj2)
	{
		return obj1 != null && obj1.gameObject.Equals(obj2);
	}

	/// <summary>
	/// 해당 사항이 같은가.
	/// </summary>
	public static bool CheckEqualObject(GameObject obj1, GameObject obj2)
	{
		return obj1 != null && obj1.Equals(obj2);
	}

	/// <summary>
	/// 메모리 정리함.
	/// </summary>
	public static void CleanMemory()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
