using UnityEngine;

/// <summary>
/// A block left where the target colour ran out. Exploding, it plays its effect at its cell.
/// </summary>
public class SpecialBlock : Block
{
	public string effectName;

	void Awake()
	{
		type = EBlockType.Special;
		blockColor = EBlockColor.Extra;
	}

	protected override void OnExplode()
	{
		MyEffect effect = GameWorld.mEffectMgr.AllocMyEffectInstance(effectName);
		// The managers share the board's space, so local positions match.
		effect.transform.localPosition = transform.localPosition;

		CrossLaser laser = effect.GetComponent<CrossLaser>();
		if (laser)
		{
			laser.centerM = grid.m;
			laser.centerN = grid.n;
		}
		effect.Play();
	}
}
