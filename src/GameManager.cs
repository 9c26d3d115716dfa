/*
 * Runs the game's state machine. Each assignment to gameState stops the shared timer, tells the
 * HUD which state is being left, runs ExitState and EnterState, then tells the HUD the new state.
 * Timed states move on through onGMTimer: Intro goes to Play after 2.7 s, Outro to PostOutro after
 * 2.5 s, and Result to MainMenu after 3.23 s. Play ends through onNtfGameEnd, and PreIntro and
 * PostOutro move on through the effect handler's notifications.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	public UICamera camera;
	public UIPanel rootPanel;
	
	public GameObject panMainMenu;
	public GameObject panGamePlay;
	public GameObject panGameResult;
	
	public GameObject shutter;
	public GameHud hud;

    private Timer gmTimer;
	
	private EGameState mGameState;
	public EGameState gameState 
	{
		get 
		{ 
			return mGameState; 
		}

		set 
		{
			// Assigning the current state does nothing, so no exit or enter step runs.
			if (value == mGameState) return;

			// Stopping the timer first keeps a pending tick from an earlier state from advancing
			// the new one.
			gmTimer.StopTimer();

			if (hud)
				hud.SendMessage("onGameStateExit", gameState);
			
			// ExitState switches on gameState, so it must run before mGameState changes;
			// EnterState reads the field after it is set.
			ExitState(mGameState);
			mGameState = value;
			EnterState(mGameState);
			
			if (hud) 
				hud.SendMessage("onGameStateChanged", mGameState);
		}
		
	}

	// Use this for initialization
	void Awake () 
	{
		camera.allowMultiTouch = false;

		// Any system language other than Korean falls back to English.
		Localization.instance.currentLanguage = 
				(Application.systemLanguage.ToString() == "Korean") ? "Korean" : "English";
		
		GameWorld.mFacebook.Restore();
	}

	void Start () 
	{
        // The timer must exist before the first state change, because the setter calls StopTimer;
        // that first change comes right after.
        if (gmTimer == null)
		{
            gmTimer = gameObject.AddComponent<Timer>();
            gmTimer.Setup(0f, "onGMTimer", false);
		}

		gameState = EGameState.MainMenu;
	}

	void EnterState(EGameState state)
	{
		Debug.Log("current state:" + state);

		switch (gameState)
		{
		case EGameState.MainMenu:
			camera.allowMultiTouch = false;
			panMainMenu.transform.position = new Vector3( 0f, 0f, 0f );
			panGamePlay.transform.position = new Vector3( 3f, 0f, 0f ); 

			GameWorld.mMainMenu.ResetPages();
			GameWorld.mOptionMenu.FrameForMainMenu();
			GameWorld.mOptionMenu.SetActiveOption(true);

			// Shows the level emblem once per level-up and clears the flag after the HUD's result
			// screen has used it.
			if (GameWorld.mLevelMgr.wasLevelChanged)
			{
				GameWorld.mLevelMgr.PlayEmblem(true);
				GameWorld.mLevelMgr.wasLevelChanged = false;
			}

            transform.localPosition = Vector3.zero;
            transform.localScale = new Vector3(1f, 1f, 1f);
            
			GameWorld.mBgm.audioSrc.enabled = false;
			break;
		case EGameState.PreIntro:

			camera.allowMultiTouch = true;
			panMainMenu.transform.position = new Vector3( 3f, 0f, 0f );  
			panGamePlay.transform.position = new Vector3( 0f, 0f, 0f ); 
			panGameResult.transform.position = new Vector3( 5f, 0f, 0f ); 

			GameWorld.mOptionMenu.FrameForPausedMenu();
			GameWorld.mOptionMenu.SetActiveOption(false);
			shutter.active = false;
			
			GameWorld.mMass.StopMass();
			GameWorld.mMass.ChangeIndicColorRandomly();
			GameWorld.mBoard.ResetBoard();
			GameWorld.mColorBlockMgr.FreeAllColorBlockInstances();
			GameWorld.mSpecialBlockMgr.FreeAllSpecialBlockInstances();
			GameWorld.mEffectMgr.FreeAllMyEffectInstances();
			GameWorld.mGameInfo.ResetInfo();

			// When logged out, the tutorial turns on while the offline high score is below 100000;
			// when logged in, it turns on only for a first play.
			if (!GameWorld.mFacebook.isLoggedin) {
				if (GameWorld.mGameInfo.highScoreOffline < 100000) GameWorld.mGameInfo.tutorialOn = true; 
			}
			else
			{
				if (GameWorld.mGameInfo.playCount == 0) GameWorld.mGameInfo.tutorialOn = true; 
			}
			
			GameWorld.mBoard.howToPlay.enabled = GameWorld.mGameInfo.tutorialOn;
			if (GameWorld.mBoard.howToPlay.enabled)
				GameWorld.mBoard.howToPlay.ResetBoard();

			break;
		case EGameState.Intro:

			GameWorld.mOptionMenu.SetActiveOption(true);
			
			GameWorld.mBgm.audioSrc.enabled = true;
			GameWorld.mBoard.StartGame();
			
			gmTimer.StartTimer(2.7f);
			break;
		case EGameState.Play:
			
			GameWorld.mBoard.howToPlay.Play();
			GameWorld.mBgm.PlayBGM("Bgm" + Random.Range(1, 7)); 
			GameWorld.mBoard.ActivatePlayTimer();
			GameWorld.mMass.StartMass();

			break;
		case EGameState.Outro:

			GameWorld.mBgm.audioSrc.enabled = false;
			GameWorld.mSfx.PlaySfxSound("TimeOut");
			
			shutter.active = true;
				
			gmTimer.StartTimer(2.5f);
			break;
        case EGameState.PostOutro:
            GameWorld.mGameInfo.CalcHighScore();
            // Both run before Result is entered, so the HUD's result screen reads the updated
            // high-score and level flags.
            GameWorld.mLevelMgr.CalcLevel(GameWorld.mGameInfo.currentScore);

			GameWorld.mOptionMenu.SetActiveOption(false);

			break;
		
		case EGameState.Result:

			panGamePlay.transform.position = new Vector3( 3f, 0f, 0f ); 
			panGameResult.transform.localPosition = new Vector3( 0f, 0f, 0f ); 
			
			gmTimer.StartTimer(3.23f);
			break;
		case EGameState.None:
			break;
		}

	}

	void ExitState(EGameState state)
	{
		switch (gameState)
		{
		case EGameState.MainMenu:
			GameWorld.mMainMenu.ResetPages();
			break;
		case EGameState.Intro:
		
			break;
		case EGameState.Play:
            
			GameWorld.mBgm.StopBGM();
			
			GameWorld.mBoard.EndGame();
			GameWorld.mMass.StopMass();
			
			break;
		case EGameState.Outro:
		
			break;
		case EGameState.Result:
			
			break;
		}
		
	}

	public void PlayGame()
	{
		// Passing through None makes the next assignment a real change even when the state is
		// already PreIntro, so a restart runs the PreIntro setup again.
		gameState = EGameState.None;
		gameState = EGameState.PreIntro;
	}

	void IntroduceFacebook()
	{
		if (!GameWorld.mFacebook.isLoggedin)
		{
			if (Localization.instance.currentLanguage == "Korean")
			{
		  		AndroidManager.Instance.activity.Call("Toast", "페이스북 친구들과 점수를 비교해보세요!");
			}
			else {
		  		AndroidManager.Instance.activity.Call("Toast", "Compete with your FACEBOOK friends!");
			}
		}
	}

	void onNtfGameEnd()
	{
		gameState = EGameState.Outro;
	}

	void onGMTimer()
	{
		// Ticks in other states are ignored.
		if (gameState == EGameState.Outro)
		{
			gameState = EGameState.PostOutro;
		}
		else if (gameState == EGameState.Intro)
		{
			gameState = EGameState.Play;	
		}
		else if (gameState == EGameState.Result)
		{
			gameState = EGameState.MainMenu;	
		}
	}
	
	void onRestartGame()
	{
		Debug.Log("onRestartGame");
		PlayGame();
	}
	
	void onReturnToMainMenu()
	{
		gameState = EGameState.MainMenu;
	}

	void onNtfSplashOut()
	{
		camera.enabled = true;
	}
}
