/*
 * Loads the named clip from Resources on each call and plays it once through audioSrc, scaled by
 * volume.
 */
using UnityEngine;

public class SfxMgr : MonoBehaviour
{
	public AudioSource audioSrc;
	public float volume = 1;

	public void PlaySfxSound(string clipName)
	{
		audioSrc.PlayOneShot(Resources.Load(clipName, typeof(AudioClip)) as AudioClip, volume);
	}
}
