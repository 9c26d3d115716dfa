// Replacement for NGUI's UITweener, written from its callers in src/.
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Moves a factor once between 0 and 1 per play, without the loop or ping-pong styles of NGUI's
/// UITweener.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;

	Direction mDirection = Direction.Forward;
	float mFactor = 0f;

	public Direction direction
	{
		get
		{
			return mDirection;
		}
	}

	public void Play(bool forward)
	{
		mDirection = forward ? Direction.Forward : Direction.Reverse;
		enabled = true;
	}

	// Unscaled time: the pause menu moves while timeScale is 0.
	protected void Update()
	{
		float step = (duration > 0f) ? Time.unscaledDeltaTime / duration : 1f;
		bool forward = (mDirection == Direction.Forward);
		mFactor = Mathf.Clamp01(mFactor + (forward ? step : -step));
		OnUpdate(mFactor);

		if (mFactor == (forward ? 1f : 0f))
		{
			enabled = false;
			if (eventReceiver && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this);
			}
		}
	}

	protected abstract void OnUpdate(float factor);
}
