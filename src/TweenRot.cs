using UnityEngine;

/// <summary>
/// Spins continuously about the screen axis, clockwise for a positive angularSpeed in degrees per
/// second.
/// </summary>
public class TweenRot : MonoBehaviour
{
	public float angularSpeed;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		gameObject.transform.Rotate(-Vector3.forward, Time.deltaTime * angularSpeed);
	}
}
