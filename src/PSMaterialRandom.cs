/*
 * Each frame while its particle system plays, sets the renderer to a random entry of materials;
 * without a ParticleSystem the object deactivates itself in Awake.
 */
using UnityEngine;

public class PSMaterialRandom : MonoBehaviour
{
	public Material[] materials = null;

	private ParticleSystem ps = null;

	void Awake()
	{
		ps = GetComponent<ParticleSystem>();
		if (ps == null) {
			Debug.LogWarning("Cannot find the particle system component.");
			gameObject.SetActiveRecursively(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (ps.isPlaying && materials.Length > 0) {
			particleSystem.renderer.material = materials[Random.Range(0, materials.Length)];
		}
	}
}
