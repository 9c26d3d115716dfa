using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Base of the myTween* classes: runs a factor from 0 to 1 (or back) over duration while enabled,
/// hands it to OnUpdate, and disables itself at the end.
/// </summary>
public abstract class myTweener : MonoBehaviour
{
	public float duration = 1;
	public int tweenGroup;

	private Direction mDirection = Direction.Forward;
	private float mFactor = 0;

	public Direction direction
	{
		get { return mDirection; }
	}

	protected abstract void OnUpdate(float factor);

	void Update()
	{
		float delta = (duration > 0) ? Time.deltaTime / duration : 1;
		mFactor = Mathf.Clamp01(mFactor + (mDirection == Direction.Forward ? delta : -delta));
		OnUpdate(mFactor);

		if ((mDirection == Direction.Forward && mFactor >= 1) || (mDirection == Direction.Reverse && mFactor <= 0))
			enabled = false;
	}

	public void Play(bool forward)
	{
		mDirection = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	public void Toggle()
	{
		Play(mDirection != Direction.Forward);
	}

	/// <summary>
	/// Back to the start of the current direction; the value is applied on the next update.
	/// </summary>
	public void Reset()
	{
		mFactor = (mDirection == Direction.Forward) ? 0 : 1;
	}

	static public T Begin<T>(GameObject go, float duration) where T : myTweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null)
			comp = go.AddComponent<T>();

		comp.duration = duration;
		comp.Play(true);
		comp.Reset();
		return comp;
	}
}
