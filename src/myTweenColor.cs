using UnityEngine;

/// <summary>
/// Tween the object's color.
/// </summary>

public class myTweenColor : myTweener
{
	/// <summary>
	/// Tween the value.
	/// </summary>

	public Color from = Color.white;
	public Color to = Color.white;

	tk2dBaseSprite mSprite = null;

	/// <summary>
	/// Tween's current value.
	/// </summary>

	public Color color
	{
		get
		{
			if (mSprite != null)
			{
				return mSprite.color;
			}
			return Color.black;
		}
		set
		{
			if (mSprite != null)
			{
				mSprite.color = value;
			}
		}
	}

	void Awake()
	{
		mSprite = GetComponent<tk2dBaseSprite>();
	}

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate(float factor)
	{
		// Linear blend; factor 0.25 gives 75% of from plus 25% of to.
		color = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Start the tweening operation.
	/// </summary>

	static public myTweenColor Begin(GameObject go, float duration, Color color)
	{
		myTweenColor comp = myTweener.Begin<myTweenColor>(go, duration);
		// Begins from the sprite's current colour, so the tween continues without a jump.
		comp.from = comp.color;
		comp.to = color;
		return comp;
	}
}
