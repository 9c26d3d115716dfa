using UnityEngine;

/// <summary>
/// Tween the object's scale.
/// </summary>

public class myTweenScale : myTweener
{
	/// <summary>
	/// Tween the value.
	/// </summary>

	public Vector3 from;
	public Vector3 to;
	public bool updateTable = false;

	Transform mTrans;
	UITable mTable = null;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Vector3 scale
	{
		get
		{
			return mTrans.localScale;
		}
		set
		{
			mTrans.localScale = value;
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
		// Factor 0.5 from (1,1,1) to (3,3,3) gives (2,2,2).
		mTrans.localScale = from * (1f - factor) + to * factor;

		// The parent table is found once and cached; if none exists, updateTable is switched off
		// to stop further searches.
		if (updateTable)
		{
			if (mTable == null)
			{
				mTable = NGUITools.FindInParents<UITable>(gameObject);
				if (mTable == null)
				{
					updateTable = false;
					return;
				}
			}

			mTable.repositionNow = true;
		}
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		myTweenScale comp = myTweener.Begin<myTweenScale>(go, duration);
		// Starts from the current scale so a new tween continues from where the last one stopped.
		comp.from = comp.scale;
		comp.to = scale;
		return comp;
	}
}
