// Replacement for NGUI's NGUITools, written from its callers in src/.
using UnityEngine;

static public class NGUITools
{
	static public void SetActive(GameObject go, bool state)
	{
		go.SetActiveRecursively(state);
	}

	// The first T on the object or one of its parents.
	static public T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null)
			{
				return comp;
			}
		}
		return null;
	}
}
