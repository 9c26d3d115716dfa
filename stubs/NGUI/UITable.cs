// Replacement for NGUI's UITable, written from its callers in src/.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public float rowHeight = 60f;
	public bool repositionNow = false;

	// Active child transforms in sibling order.
	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			for (int i = 0; i < transform.childCount; ++i)
			{
				Transform child = transform.GetChild(i);
				if (child.gameObject.active)
				{
					list.Add(child);
				}
			}
			return list;
		}
	}

	// Stacks the rows downwards from the table origin.
	public void Reposition()
	{
		List<Transform> list = children;
		for (int i = 0; i < list.Count; ++i)
		{
			Vector3 pos = list[i].localPosition;
			list[i].localPosition = new Vector3(pos.x, -i * rowHeight, pos.z);
		}
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
}
