// Replacement for 2D Toolkit's tk2dBaseSprite, written from its callers in src/.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}
