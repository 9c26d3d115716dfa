// Replacement for NGUI's UISlider, written from its callers in src/.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;

	float mValue = 1f;

	// Every set notifies the receiver with the new value.
	public float sliderValue
	{
		get
		{
			return mValue;
		}
		set
		{
			mValue = value;
			if (eventReceiver && !string.IsNullOrEmpty(functionName))
			{
				eventReceiver.SendMessage(functionName, value);
			}
		}
	}
}
