// Replacement for NGUI's UIDraggableCamera, written from its callers in src/.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 currentMomentum = Vector2.zero;
}
