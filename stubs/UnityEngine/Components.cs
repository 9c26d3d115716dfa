// Stand-in for the Unity engine: components with nothing to render (particles, renderers, colliders, sound, camera) and
// blank placeholder assets.
using System;

namespace UnityEngine
{
	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
		public Color startColor = Color.white;
		[NonSerialized] bool mPlaying;

		public bool isPlaying { get { return mPlaying; } }

		public void Play()
		{
			mPlaying = true;
		}
	}

	public class AudioClip : Object
	{
	}

	// The speaker: while enabled it prints what it plays and at which volume.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play()
		{
			if (enabled && clip)
				Console.WriteLine("Sound: " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.##"));
		}

		public void Stop()
		{
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (enabled && clip)
				Console.WriteLine("Sound: " + clip.name + " at volume " + (volume * volumeScale).ToString("0.##"));
		}
	}

	public static class Resources
	{
		// Art and sound are blank placeholders named after the path.
		public static Object Load(string path, Type type)
		{
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = path;
			return asset;
		}
	}

	// Orthographic, half height orthographicSize, looking from the origin; the screen's origin is its bottom left.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixels = Screen.height / 2 / orthographicSize;
			return new Vector3(position.x * pixels + Screen.width / 2, position.y * pixels + Screen.height / 2, position.z);
		}
	}
}
