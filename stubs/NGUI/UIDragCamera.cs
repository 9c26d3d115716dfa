// Replacement for NGUI's UIDragCamera, written from its callers in src/.
using UnityEngine;

public class UIDragCamera : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
}
