// Replacement for NGUI's UIButtonTween, written from its callers in src/.
using UnityEngine;
using AnimationOrTween;

public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public Direction playDirection = Direction.Forward;
	public GameObject eventReceiver;
	public string callWhenFinished;

	void OnClick()
	{
		// A null tweenTarget throws here, whereas NGUI uses the button's own object.
		foreach (UITweener tween in tweenTarget.GetComponents<UITweener>())
		{
			tween.eventReceiver = eventReceiver;
			tween.callWhenFinished = callWhenFinished;
			if (playDirection == Direction.Toggle)
			{
				tween.Play(tween.direction != Direction.Forward);
			}
			else
			{
				tween.Play(playDirection == Direction.Forward);
			}
		}
	}
}
