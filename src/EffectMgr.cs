/*
 * Hands out and takes back pooled effect objects, and shows block score pop-ups tinted by block
 * colour. Awake builds one pool per prefab, so effectPrefabs has to be set first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools of effects, keyed by prefab name, which each instance keeps as its effectName.
/// </summary>
public class EffectMgr : MonoBehaviour
{
	public GameObject[] effectPrefabs;
	public string blockScoreEffect;
	public Color[] blockColors;	// index = EBlockColor

	private Dictionary<string, ObjectPool> mPools;

	void Awake()
	{
		mPools = new Dictionary<string, ObjectPool>();
		foreach (GameObject prefab in effectPrefabs)
			mPools.Add(prefab.name, new ObjectPool(prefab, transform));
	}

	public MyEffect AllocMyEffectInstance(string effectName)
	{
		MyEffect effect = mPools[effectName].Alloc().GetComponent<MyEffect>();
		// Stamping the name here is what lets FreeMyEffectInstance find the pool again.
		effect.effectName = effectName;
		return effect;
	}

	public void FreeMyEffectInstance(GameObject go)
	{
		mPools[go.GetComponent<MyEffect>().effectName].Free(go);
	}

	public void FreeAllMyEffectInstances()
	{
		foreach (ObjectPool pool in mPools.Values)
			pool.FreeAll();
	}

	public void PlayBlockScore(long score, EBlockColor color)
	{
		MyEffect effect = AllocMyEffectInstance(blockScoreEffect);
		UILabel label = effect.GetComponentsInChildren<UILabel>()[0];
		// The format groups thousands with no decimals. For example, 12345 shows as 12,345 where
		// the culture groups with commas.
		label.text = string.Format("{0:#,0}", score);
		label.color = blockColors[(int)color];
		effect.Play();
	}
}
