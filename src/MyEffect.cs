/*
 * Base for pooled effects. Awake prepares a life Timer of duration seconds and calls OnAwake. Play
 * calls OnPlay, starts the timer and sends onNtfMyEffectPlayStarted, and when the timer fires the
 * object returns to the effect pool and onNtfMyEffectLifeOver is sent.
 */
using UnityEngine;

public abstract class MyEffect : MonoBehaviour
{
	public float duration;
	private Timer lifeTimer;
	
	// set by pool
	[HideInInspector] public string effectName;
	
	public bool test = false;
	
	 protected abstract void OnPlay();
	 protected abstract void OnUpdate();
	 protected abstract void OnAwake();
	// Use this for initialization
	void Awake()
	{
		lifeTimer = GetComponent<Timer>();
		if(lifeTimer == null)
			lifeTimer = gameObject.AddComponent<Timer>();
		lifeTimer.Setup(duration, "onTimeup", false);
		OnAwake();
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		OnUpdate();
		
		if(test)
		{
			Play();
			test = false;
		}
	}
	
	public void Play()
	{
		OnPlay();
		lifeTimer.StartTimer();
		SendMessage("onNtfMyEffectPlayStarted", SendMessageOptions.DontRequireReceiver);
	}
	
	void onTimeup()
	{
		GameWorld.mEffectMgr.FreeMyEffectInstance(gameObject);
		SendMessage("onNtfMyEffectLifeOver", SendMessageOptions.DontRequireReceiver);
	}
}
