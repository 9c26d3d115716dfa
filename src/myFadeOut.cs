using UnityEngine;

/// <summary>
/// Enabling it fades every widget under its object to targetAlpha, then it disables itself and
/// sends callWhenFinished to eventReceiver.
/// </summary>
public class myFadeOut : MonoBehaviour
{
	public float duration = 1;
	public GameObject eventReceiver;
	public string callWhenFinished;

	private UIWidget[] mWidgets;
	private float[] mFromAlphas;
	private float mElapsed;

	protected virtual float targetAlpha
	{
		get { return 0; }
	}

	void OnEnable()
	{
		mWidgets = GetComponentsInChildren<UIWidget>();
		mFromAlphas = new float[mWidgets.Length];
		for (int i = 0; i < mWidgets.Length; ++i)
			mFromAlphas[i] = mWidgets[i].color.a;
		mElapsed = 0;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = (duration > 0) ? Mathf.Clamp01(mElapsed / duration) : 1;

		for (int i = 0; i < mWidgets.Length; ++i)
		{
			Color c = mWidgets[i].color;
			c.a = Mathf.Lerp(mFromAlphas[i], targetAlpha, t);
			mWidgets[i].color = c;
		}

		if (t < 1)
			return;

		enabled = false;
		if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished);
	}
}
