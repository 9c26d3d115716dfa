/*
 * Effect that, on wake, sets the default clip speed of every child Animation to aniSpeed, then
 * plays them all together each time the effect plays.
 */
using UnityEngine;

public class AnimEffect : MyEffect
{
	[HideInInspector]
	public Animation[] anims;
	public float aniSpeed = 1.0f;
	
	protected override void OnAwake ()
	{
		anims = GetComponentsInChildren<Animation>();
		
		foreach(Animation ani in anims)
		{
			ani[ani.clip.name].speed = aniSpeed;
		}
	}

	protected override void OnPlay ()
	{
		foreach(Animation ani in anims)
		{
			ani.Play();
		}
	}	
	
	protected override void OnUpdate ()
	{
		
	}
}
