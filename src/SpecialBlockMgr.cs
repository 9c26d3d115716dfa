/*
 * Keeps one ObjectPool per special block prefab, all parented to this object and built in Awake.
 * kind indexes specialBlockPrefabs, and freeing offers the block to each pool in turn, stopping at
 * the one that made it.
 */
using UnityEngine;

public class SpecialBlockMgr : MonoBehaviour
{
	public GameObject[] specialBlockPrefabs;
	[HideInInspector] public ObjectPool[] specialBlockPools;

	void Awake()
	{
		specialBlockPools = new ObjectPool[specialBlockPrefabs.Length];
		for (int i = 0; i < specialBlockPrefabs.Length; ++i)
			specialBlockPools[i] = new ObjectPool(specialBlockPrefabs[i], transform);
	}

	public GameObject AllocSpecialBlockInstance(int kind)
	{
		return specialBlockPools[kind].Alloc();
	}

	public void FreeSpecialBlockInstance(SpecialBlock sb)
	{
		foreach (ObjectPool pool in specialBlockPools)
		{
			if (pool.Free(sb.gameObject))
				return;
		}
	}

	public void FreeAllSpecialBlockInstances()
	{
		foreach (ObjectPool pool in specialBlockPools)
			pool.FreeAll();
	}
}
