using UnityEngine;

/// <summary>
/// Counts scaled time and sends its message to its own object when the time is up.
/// </summary>
public class Timer : MonoBehaviour
{
	public float speed = 1;

	private float mTime;
	private float mElapsed;
	private string mMessage;
	private int mArg;
	private bool mHasArg;
	private bool mLoop;
	private bool mRunning;

	public void Setup(float time, string message, bool loop)
	{
		mTime = time;
		mMessage = message;
		mHasArg = false;
		mLoop = loop;
	}

	public void Setup(float time, string message, int arg, bool loop)
	{
		Setup(time, message, loop);
		mArg = arg;
		mHasArg = true;
	}

	public void StartTimer()
	{
		StartTimer(mTime, 1);
	}

	public void StartTimer(float time)
	{
		StartTimer(time, 1);
	}

	public void StartTimer(float time, float timeSpeed)
	{
		mTime = time;
		speed = timeSpeed;
		mElapsed = 0;
		mRunning = true;
	}

	public void StopTimer()
	{
		mRunning = false;
	}

	public bool IsRunning()
	{
		return mRunning;
	}

	void Update()
	{
		if (!mRunning)
			return;

		mElapsed += Time.deltaTime * speed;
		if (mElapsed < mTime)
			return;

		// Stopped or restarted before sending, so the receiver may start it again.
		if (mLoop)
			mElapsed = 0;
		else
			mRunning = false;

		if (mHasArg)
			SendMessage(mMessage, mArg);
		else
			SendMessage(mMessage);
	}
}
