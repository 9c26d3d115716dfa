/*
 * Plays one looping background clip at a time, loaded by name from Resources, on the AudioSource
 * that the scene assigns.
 */
using UnityEngine;

public class BgmMgr : MonoBehaviour
{
	public AudioSource audioSrc;

	public float volume
	{
		get { return audioSrc.volume; }
		set { audioSrc.volume = value; }
	}

	public void PlayBGM(string clipName)
	{
		audioSrc.clip = Resources.Load(clipName, typeof(AudioClip)) as AudioClip;
		audioSrc.loop = true;
		audioSrc.Play();
	}

	public void StopBGM()
	{
		audioSrc.Stop();
	}
}
