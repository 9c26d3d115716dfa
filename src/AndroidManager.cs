using UnityEngine;

/// <summary>
/// Access to the Android activity, taken once from the player.
/// </summary>
public class AndroidManager
{
	private static AndroidManager mInstance = null;

	public AndroidJavaObject activity;

	public static AndroidManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new AndroidManager();
				AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				mInstance.activity = player.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return mInstance;
		}
	}
}
