// Replacement for NGUI's UILocalize, written from its callers in src/.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	public void LocalizeForced(Localization loc)
	{
		GetComponent<UILabel>().text = loc.Get(key);
	}
}
