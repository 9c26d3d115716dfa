// Replacement for NGUI's UIWidget, written from its callers in src/.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}
