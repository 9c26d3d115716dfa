using UnityEngine;

/// <summary>
/// Tween the object's transform.
/// </summary>

public class myTweenTransform : myTweener
{
	/// <summary>
	/// Tween the value.
	/// </summary>

	public Transform from;
	public Transform to;

	Transform mTrans;

	void Awake()
	{
		mTrans = transform;
	}
	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor)
	{
		// Does nothing until both ends are set.
		if (from != null && to != null)
		{
			mTrans.position = from.position * (1f - factor) + to.position * factor;
			mTrans.localScale = from.localScale * (1f - factor) + to.localScale * factor;
			// Slerp keeps rotation on the shortest arc; a linear blend of quaternions would not
			// stay normalised.
			mTrans.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
		}
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
	{
		myTweenTransform comp = myTweener.Begin<myTweenTransform>(go, duration);
		comp.from = from;
		comp.to = to;
		return comp;
	}
}
