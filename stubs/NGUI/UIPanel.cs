// Replacement for NGUI's UIPanel, written from its callers in src/.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}
