// Replacement for NGUI's TweenTransform, written from its callers in src/.
using UnityEngine;

public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		transform.position = from.position * (1f - factor) + to.position * factor;
		transform.localScale = from.localScale * (1f - factor) + to.localScale * factor;
		transform.rotation = Quaternion.Slerp(from.rotation, to.rotation, factor);
	}
}
