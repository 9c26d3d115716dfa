/*
 * Drives the in-game HUD from shared GameWorld state. Update polls the score, remaining time,
 * score ratio and ratio bars each frame, and runs the blink animations in the last ten seconds.
 * GameManager sends onGameStateExit with the state being left and then onGameStateChanged with the
 * new one; these start and stop the per-state animations and fill in the result screen. Block
 * explosions add to blockCount until the indicator color changes, and GameInfo sends the
 * digit-count and high-score notifications.
 */
using UnityEngine;

public class GameHud : MonoBehaviour {
	public UILabel scoreValue;
	public GameObject btnOption;
	public UILabel gameTime;
	public UILabel scoreRatioLabel;
	public GameObject musicSpeakerL;
	public GameObject musicSpeakerR;
	public UISlider ratioBarL;
	public UISlider ratioBarR;
	public ParticleSystem[] MusicNotesL;
	public ParticleSystem[] MusicNotesR;

	public GameObject gameLogo;
	public GameObject teamLogo;
	public GameObject lastScoreBox;
	public UILabel lastScoreLabel;
	public UILabel highScoreLabel;
	public GameObject highScoreMark;
	public GameObject levelupMark;
	public GameObject tryAgainMessage;
	public GameObject resultBg;
	public UILabel resultScoreLabel;
	public GameObject resultScore;

	public GameObject drCube;
	public GameObject timeout;
	public GameObject readyGo;
	public GameObject playbg;
	public GameObject enterPlayFx;
    public GameObject exitPlayFx;
    public tk2dSprite sprPlayIntroBg;
	public myFadeOut mmFadeOut;
	public myFadeIn mmFadeIn;
	public myFadeOut gtFadeOut;
	public myFadeIn gtFadeIn;
	public myFadeOut optionFadeOut;
	public myFadeIn optionFadeIn;
	public GameObject resultOut;
	public GameObject ratioUpFx;
	public tk2dBaseSprite timeWarningFx;
	
	public tk2dBaseSprite[] bg;

	/// <summary>
	/// Blocks of the current indicator color exploded since the last color change;
	/// onNtfIndicColorChanged resets it, and the ratio bars use it as their filled part.
	/// </summary>
	private int blockCount = 0;

	// Use this for initialization
	void Start () 
	{
		if (lastScoreBox) lastScoreBox.SetActiveRecursively(false);
	}
	
	void Update () 
	{
		// {0:#,0} groups thousands and prints 0 for zero, e.g. 1234567 shows as 1,234,567.
		scoreValue.text = string.Format("{0:#,0}", GameWorld.mGameInfo.currentScore);
		gameTime.text = GameWorld.mBoard.remainPlayTime.ToString();
		// Truncates the ratio to a whole percent, e.g. 1.257 shows as 125%.
		scoreRatioLabel.text = ((int)(GameWorld.mBoard.scoreRatio * 100)).ToString() + "%";

		// play time warning
		UpdatePlayTimeWarning();

		// Skipped when no blocks of the current color remain, which also avoids a zero denominator
		// while blockCount is 0; the bars then keep their last value.
		if (GameWorld.mBoard.blockNumInfos[ (int)GameWorld.mMass.currColor ].num != 0)
		{
			// Fraction of current-color blocks cleared: 3 exploded with 9 left gives 3 / (9 + 3) =
			// 0.25.
			ratioBarL.sliderValue = (float)blockCount / (GameWorld.mBoard.blockNumInfos[ (int)GameWorld.mMass.currColor ].num + blockCount);
			ratioBarR.sliderValue = (float)blockCount / (GameWorld.mBoard.blockNumInfos[ (int)GameWorld.mMass.currColor ].num + blockCount);
		}
	}

	void UpdatePlayTimeWarning()
	{
		// The blink runs only while the remaining time is above 0 and at most 10; otherwise it is
		// stopped, and the label color is reset only if the animation was playing.
		if (gameTime.gameObject.animation) 
		{
			if (GameWorld.mBoard.remainPlayTime <= 10 && GameWorld.mBoard.remainPlayTime > 0)
			{
				if (!gameTime.gameObject.animation.isPlaying)
				{
					gameTime.gameObject.animation.Play();
				}
			}
			else 
			{
				if (gameTime.gameObject.animation.isPlaying)
				{
					gameTime.gameObject.animation.Stop();
					gameTime.color = new Color(0.05f,0.79f,0.96f);
				}
			}
		}
		else 
		{
			Debug.LogWarning("cannot find playtime blink animation.");
		}

		if (timeWarningFx.gameObject.animation) 
		{
			if (GameWorld.mBoard.remainPlayTime <= 10 && GameWorld.mBoard.remainPlayTime > 0)
			{
				if (!timeWarningFx.gameObject.animation.isPlaying)
				{
					timeWarningFx.gameObject.animation.Play();
				}
			}
			else
			{
				if (timeWarningFx.gameObject.animation.isPlaying)
				{
					timeWarningFx.gameObject.animation.Stop();
					// Alpha 0 hides the warning sprite once its animation stops.
					timeWarningFx.color = new Color(1,1,1,0);
				}
			}
		}
		else 
		{
			Debug.LogWarning("cannot find playtime warning animation.");
		}
	}

	/// <summary>
	/// Receives the state being left and undoes what that state's onGameStateChanged case started
	/// or showed; leaving Result also plays resultOut.
	/// </summary>
	void onGameStateExit(EGameState state)
	{
		switch (state)
		{
		case EGameState.Result:
			drCube.SetActiveRecursively(false);
			resultOut.animation.Play();
			break;
        case EGameState.PreIntro:
            enterPlayFx.animation.Stop();
            break;
        case EGameState.Intro:
            readyGo.SetActiveRecursively(false);
            readyGo.animation.Stop();
            break;
		case EGameState.Play:
			playbg.animation.Stop();
			break;
		case EGameState.PostOutro:
			exitPlayFx.animation.Stop();
			break;
		}
	}

	/// <summary>
	/// Only acts from the main menu before its fade-out starts, so taps during the fade-out count no
	/// play.
	/// </summary>
	void onNtfPlayButtonClicked()
	{
		if (GameWorld.mGM.gameState == EGameState.MainMenu && !mmFadeOut.enabled)
		{
			GameWorld.mSfx.PlaySfxSound("Play!");

			GameWorld.mOptionMenu.SetActiveOption(false);
			
			GameWorld.mMainMenu.btnArrowLeft.SetActiveRecursively(false);
			GameWorld.mMainMenu.btnArrowRight.SetActiveRecursively(false);
	
			mmFadeOut.enabled = true;
			gtFadeOut.enabled = true;
			optionFadeOut.enabled = true;
	
			// IncPlayCount persists the count, and a count of 0 is what turns the tutorial on in
			// GameInfo and GameManager.
			GameWorld.mGameInfo.IncPlayCount();
	
		}
	}

	void onGameStateChanged(EGameState state)
	{
		switch (state)
		{
		case EGameState.PreIntro:

			// isScoreSaved is set by GameInfo.CalcHighScore at the end of a game, so from the
			// second game on, the logo gives way to the last-score box.
			if (GameWorld.mGameInfo.isScoreSaved)
			{
				if (gameLogo) gameLogo.SetActiveRecursively(false);
				if (lastScoreBox) lastScoreBox.SetActiveRecursively(true);
			}
			enterPlayFx.animation.Play();

			readyGo.SetActiveRecursively(false);

			btnOption.SetActiveRecursively(true);
			
			optionFadeIn.enabled = true;
			sprPlayIntroBg.gameObject.active = true;
			
			if (timeout) 
			{
				timeout.animation.Stop();
				timeout.gameObject.SetActiveRecursively(false);
			}

			// Restores the alphas that the Outro fades take to 0, with only bg[0] visible, so bg
			// must hold at least three sprites.
			Color c = bg[0].color;
			c.a = 1;
			bg[0].color  = c;

			c = bg[1].color;
			c.a = 0;
			bg[1].color  = c;

			c = bg[2].color;
			c.a = 0;
			bg[2].color  = c;

			break;
		case EGameState.Intro:
			readyGo.SetActiveRecursively(true);
			
			readyGo.animation.Play();
			
			break;
		case EGameState.PostOutro:
			exitPlayFx.animation.Play();
			break;
		case EGameState.MainMenu:
			Color introBgColor = sprPlayIntroBg.color;
			introBgColor.a = 1;
			sprPlayIntroBg.color = introBgColor;
			highScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.highScore);
			
			btnOption.SetActiveRecursively(true);
	
			// The team logo shows only while the level is 0 or below.
			if (teamLogo) teamLogo.SetActiveRecursively(GameWorld.mGameInfo.level <= 0);
			
			mmFadeIn.enabled = true;
			gtFadeIn.enabled = true;
			optionFadeIn.enabled = true;
			break;
		case EGameState.Play:
			playbg.animation.Play();
			break;
		case EGameState.Outro:

			sprPlayIntroBg.gameObject.active = true;
			
			if (timeout)
			{
				timeout.gameObject.SetActiveRecursively(true);
				timeout.animation.Play();
			}
			
			SpriteFadeAlpha fxc;

			// Adds one SpriteFadeAlpha per background sprite, each fading its sprite toward alpha
			// 0; PreIntro later sets the alphas back directly.
			for (int i = 0; i < bg.Length; i++)
			{
				fxc = gameObject.AddComponent<SpriteFadeAlpha>();
				fxc.sprite=bg[i];
				fxc.dstAlpha=0;
			}
			
			break;
		case EGameState.Result:
			
			resultScore.animation.Play();

			lastScoreBox.SetActiveRecursively(false);
			gameLogo.SetActiveRecursively(false);

			drCube.SetActiveRecursively(true);
			
			Comment.instance.PlayComment();
			
			resultScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.currentScore);
			lastScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.currentScore);
			
			tk2dBaseSprite bgSpr = resultBg.GetComponent<tk2dBaseSprite>();
			bgSpr.color = Color.white;
			
			// isHighScoreRenewal comes from GameInfo.CalcHighScore, which runs on entering
			// PostOutro before Result.
			if (GameWorld.mGameInfo.isHighScoreRenewal)
			{ 
				highScoreMark.active = true;
				tryAgainMessage.active = false;
				highScoreMark.animation.Play();
				UISprite sprMark = highScoreMark.GetComponent<UISprite>();
				sprMark.color = Color.white;
			}
			else
			{
				highScoreMark.active = false;
				levelupMark.active = false;
				tryAgainMessage.active = true;
				tryAgainMessage.animation.Play();
				UISprite sprTag = tryAgainMessage.GetComponent<UISprite>();
				sprTag.color = Color.white;
			}
			
			// wasLevelChanged is still true here because GameManager clears it only on entering
			// MainMenu; a level-up shows its mark whichever branch above ran.
			if (GameWorld.mLevelMgr.wasLevelChanged)
			{
				levelupMark.active = true;
				levelupMark.animation.Play();			
                UIWidget sprLevelUp = levelupMark.GetComponent<UIWidget>();
                sprLevelUp.color = Color.white; 
			}
			else
			{
				levelupMark.active = false;
			}
			
			if (btnOption) btnOption.SetActiveRecursively(false);

			break;
		}
	}

	void onNtfBlockExploded(Block bl)
	{
		PlayMusicNotes(MusicNotesL);
		PlayMusicNotes(MusicNotesR);

		musicSpeakerL.animation.Stop ();
		musicSpeakerL.animation.Play ();
		musicSpeakerR.animation.Stop ();
		musicSpeakerR.animation.Play ();

		// Only explosions of the current indicator color count toward the ratio bars.
		if (bl.blockColor == GameWorld.mMass.currColor)
		{
			++blockCount;
		}
	}

	void onNtfIndicColorChanged()
	{
		// The ratio-up effect plays only when the ratio is above 100% at the moment the color
		// changes; the count then restarts for the new color.
		if (GameWorld.mBoard.scoreRatio > 1) PlayRatioUP();

		blockCount = 0;
	}

	void onNtfScoreDigitsChanged(int digits)
	{
		// digits is the digit count of the score's billions from GameInfo.FixScoreUIScaleByDigits:
		// 0 (under one billion) gives 61, 1 gives 55, 2 gives 52, and each further digit 3 less.
		int size = (digits > 0) ? (55 - 3 * (digits-1)) : 61;

		resultScoreLabel.transform.localScale = new Vector3(size, size, 1);
		lastScoreLabel.transform.localScale = new Vector3(size, size, 1);

	}

	void onNtfHighScoreChanged()
	{
		// A negative high score, such as the -1 GameInfo uses for no online score, shows as an
		// empty label.
		if (GameWorld.mGameInfo.highScore >= 0)
		{
			highScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.highScore);
		}
		else 
		{
			highScoreLabel.text = string.Empty;
		}
	}

	public void PlayRatioUP()
	{
		// PlayMode.StopAll stops any other clips on that object before playing.
		ratioUpFx.animation.Play(PlayMode.StopAll);
	}

	void PlayMusicNotes(ParticleSystem[] pss)
	{
		// An empty array only logs a warning.
		if (pss.Length <= 0)
		{
			Debug.LogWarning("cannot find any particle system for the music note.");
			return;
		}
		
		// Random.Range with ints excludes the maximum, so any index from 0 to Length-1 can be
		// picked; the note color is one of two with even odds.
		int randomNum = Random.Range(0, pss.Length);
		pss[randomNum].enableEmission = true;
		pss[randomNum].Play();
		pss[randomNum].startColor = (Random.Range(0, 2) == 0) ? new Color(1f,0.007f,0.384f) : new Color(1f,0.894f,0f);
	}
}
