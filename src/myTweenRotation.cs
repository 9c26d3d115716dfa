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
		rotation = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		myTweenRotation comp = myTweener.Begin<myTweenRotation>(go, duration);
		comp.from = comp.rotation.eulerAngles;
		comp.to = rot.eulerAngles;
		return comp;
	}

}
