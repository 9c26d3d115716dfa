/*
 * Hands out instances of one prefab. Alloc reactivates the first inactive one it made, or
 * instantiates another under the parent. Free and FreeAll only deactivate, so the list never
 * shrinks.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Instances of one prefab under a parent; inactive ones are reused.
/// </summary>
public class ObjectPool
{
	public GameObject prefab;

	private Transform mParent;
	private List<GameObject> mInstances = new List<GameObject>();

	public ObjectPool(GameObject prefab, Transform parent)
	{
		this.prefab = prefab;
		mParent = parent;
	}

	public GameObject Alloc()
	{
		GameObject go = null;
		foreach (GameObject inst in mInstances)
		{
			if (!inst.active)
			{
				go = inst;
				break;
			}
		}

		if (go == null)
		{
			go = Object.Instantiate(prefab) as GameObject;
			go.transform.parent = mParent;
			mInstances.Add(go);
		}

		go.SetActiveRecursively(true);
		return go;
	}

	/// <summary>
	/// Returns false for an object this pool did not make and leaves it untouched, so callers can
	/// offer an object to several pools in turn.
	/// </summary>
	public bool Free(GameObject go)
	{
		if (!mInstances.Contains(go))
			return false;

		go.SetActiveRecursively(false);
		return true;
	}

	public void FreeAll()
	{
		foreach (GameObject inst in mInstances)
			inst.SetActiveRecursively(false);
	}
}
