using UnityEngine;

/// <summary>
/// Fades sprite's alpha to dstAlpha over duration, then removes itself.
/// </summary>
public class SpriteFadeAlpha : MonoBehaviour
{
	public tk2dBaseSprite sprite;
	public float dstAlpha;
	public float duration = 1;

	private float mFromAlpha;
	private float mElapsed = 0;

	// Start, not Awake: the sprite is set right after AddComponent.
	void Start()
	{
		mFromAlpha = sprite.color.a;
	}

	void Update()
	{
		mElapsed += Time.deltaTime;
		float t = (duration > 0) ? Mathf.Clamp01(mElapsed / duration) : 1;

		Color c = sprite.color;
		c.a = Mathf.Lerp(mFromAlpha, dstAlpha, t);
		sprite.color = c;

		if (t >= 1)
			Destroy(this);
	}
}
