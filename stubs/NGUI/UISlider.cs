// Replacement for NGUI's UISlider, written from its callers in src/.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;

	float mValue = 1f;

	// The value stays within 0 to 1; a change notifies the receiver with the new value.
	public float sliderValue
	{
		get
		{
			return mValue;
		}
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue)
				return;
			mValue = v;
			if (eventReceiver && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, v);
			}
		}
	}
}
