using UnityEngine;

/// <summary>
/// Tween the object's position.
/// </summary>

public class myTweenPosition : myTweener
{
	/// <summary>
	/// Tween the value.
	/// </summary>

	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 position
	{
		get
		{
			return mTrans.localPosition;
		}
		set
		{
			mTrans.localPosition = value;
		}
	}

	void Awake()
	{
		mTrans = transform;
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor)
	{
		// Local, not world, position; factor 0.5 between (0,0,0) and (10,0,0) gives (5,0,0).
		mTrans.localPosition = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		myTweenPosition comp = myTweener.Begin<myTweenPosition>(go, duration);
		// Starts from the current local position, so calling again mid-tween carries on smoothly.
		comp.from = comp.position;
		comp.to = pos;
		return comp;
	}
}
