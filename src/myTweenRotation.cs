using UnityEngine;

/// <summary>
/// Tween the object's rotation.
/// </summary>

public class myTweenRotation : myTweener
{
	public float angularSpeed;
	/// <summary>
	/// Tween the value.
	/// </summary>

	public Vector3 from;
	public Vector3 to;

	Transform mTrans;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Quaternion rotation
	{
		get
		{
			return mTrans.localRotation;
		}
		set
		{
			mTrans.localRotation = value;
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
		// Ignores factor, so the end angle depends on duration and frame timing.
		gameObject.transform.Rotate(-Vector3.forward, Time.deltaTime * angularSpeed);
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		// The rot argument is not stored; only the duration affects the result.
		myTweenRotation comp = myTweener.Begin<myTweenRotation>(go, duration);
		return comp;
	}

}
