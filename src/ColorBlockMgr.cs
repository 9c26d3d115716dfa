/*
 * Keeps one ObjectPool per block colour, built in Awake from blockPrefabs. Blocks are taken and
 * returned by colour, so the prefab order must follow EBlockColor and a freed block must still
 * carry its colour.
 */
using UnityEngine;

public class ColorBlockMgr : MonoBehaviour
{
	public GameObject[] blockPrefabs;	// index = EBlockColor

	private ObjectPool[] mPools;

	void Awake()
	{
		mPools = new ObjectPool[blockPrefabs.Length];
		for (int i = 0; i < blockPrefabs.Length; ++i)
			mPools[i] = new ObjectPool(blockPrefabs[i], transform);
	}

	public GameObject AllocColorBlockInstance(EBlockColor color)
	{
		return mPools[(int)color].Alloc();
	}

	public void FreeColorBlockInstance(Block bl)
	{
		mPools[(int)bl.blockColor].Free(bl.gameObject);
	}

	public void FreeAllColorBlockInstances()
	{
		foreach (ObjectPool pool in mPools)
			pool.FreeAll();
	}
}
