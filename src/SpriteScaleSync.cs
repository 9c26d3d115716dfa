/*
 * Pushes scale to the tk2d sprite on each frame where it differs from the last applied value.
 */
using UnityEngine;

public class SpriteScaleSync : MonoBehaviour
{
	tk2dBaseSprite sprite = null;
	public Vector3 scale;
	private Vector3 oldScale = Vector3.zero;

	void Awake()
	{
		sprite = GetComponent<tk2dBaseSprite>();
		oldScale = sprite.scale;

	}

	void Start()
	{
	}
	void Update()
	{
		if (oldScale != scale)
		{
			sprite.scale = scale;
			oldScale = scale;
		}
	}
}
