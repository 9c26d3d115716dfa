// Replacement for NGUI's UICamera, written from its callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public bool allowMultiTouch = true;

	static public Camera currentCamera;

	// Last screen position of each touch id, set by the player.
	static Dictionary<int, Vector2> mTouchPos = new Dictionary<int, Vector2>();

	void Awake()
	{
		currentCamera = GetComponent<Camera>();
	}

	static public Vector2 GetLastTouchPos(int id)
	{
		Vector2 pos;
		return mTouchPos.TryGetValue(id, out pos) ? pos : Vector2.zero;
	}

	static public void SetLastTouchPos(int id, Vector2 pos)
	{
		mTouchPos[id] = pos;
	}
}
