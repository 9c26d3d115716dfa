using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Plays the myTweener components on a target when the effect plays, and can hide the target once
/// they finish.
/// </summary>
public class TweenEffect : MyEffect {
	public GameObject tweenTarget;
	public int tweenGroup;
	
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	
	public bool resetOnPlay;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay;
	public AnimationOrTween.DisableCondition disableWhenFinished;
	public bool includeChildren;	
	
	private myTweener[] mTweens;
	
	protected override void OnAwake()
	{
		if( tweenTarget == null ) tweenTarget = this.gameObject;
	}

	/// <summary>
	/// Once every tweener found by the last play has stopped, the target is hidden, but only if
	/// each stopped tweener faces the direction disableWhenFinished names. mTweens is then cleared
	/// so this check runs once per play.
	/// </summary>
	protected override void OnUpdate()
	{
		if (disableWhenFinished != DisableCondition.DoNotDisable && mTweens != null)
		{
			bool allFinished = true;
			bool properDirection = true;

			foreach (myTweener mTween in mTweens) 
			{
				// Any tweener still running means the batch is not done yet. The loop stops early,
				// so the direction check only covers the tweeners before it.
				if (mTween.enabled) 
				{
					allFinished = false;
					break;
				}

				if (mTween.direction != (AnimationOrTween.Direction)disableWhenFinished) properDirection = false;
			}

			if (allFinished) 
			{
				if (properDirection) NGUITools.SetActive(tweenTarget, false);
				mTweens = null;
			}
		}
	}

	void PlayTweeners (bool forward)
	{
		GameObject go = (tweenTarget == null) ? this.gameObject : tweenTarget;

		// An inactive target is woken only when EnableThenPlay is set. Under any other condition,
		// playing an inactive target does nothing.
		if (!go.active)
		{
			if (ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(go, true);
		}
		
		// With includeChildren set, tweeners on child objects join the batch as well.
		mTweens = includeChildren ? go.GetComponentsInChildren<myTweener>() : go.GetComponents<myTweener>();

		if (mTweens.Length == 0)
		{
			// No tweeners found -- should we disable the object?
			if (disableWhenFinished != AnimationOrTween.DisableCondition.DoNotDisable)
				NGUITools.SetActive(tweenTarget, false);
		}
		else
		{
			// Only activate the object if we have tweeners that match the group
			bool activated = false;

			// Reverse flips the requested direction, so OnPlay's forward request runs the tweens
			// backwards.
			if (playDirection == Direction.Reverse) forward = !forward;

			// Run through all matching tweeners within the game object
			foreach (myTweener mTween in mTweens)
			{
				// Only tweeners whose group matches this effect's tweenGroup are played. The
				// others found on the target are left alone but still count in OnUpdate's finish
				// check.
				if (mTween.tweenGroup == tweenGroup)
				{
					// The tweener's game object must be activated
					if (!activated && !go.active)
					{
						// Update the flag
						activated = true;
						NGUITools.SetActive(go, true);
					}

					if (playDirection == Direction.Toggle) mTween.Toggle();
					else mTween.Play(forward);

					// Reset the tweener if requested
					if (resetOnPlay) mTween.Reset();
				}
			}
		}
	}

	protected override void OnPlay ()
	{
		PlayTweeners(true);
	}
}
