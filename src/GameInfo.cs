/*
 * Holds the player's persistent numbers (high score, play count, level and sound volumes), loading
 * them from PlayerPrefs in Awake and writing them back as they change. The active high score is
 * the online one while logged in to Facebook and the offline one otherwise, and each assignment to
 * it notifies the HUD. Setting the current score recomputes its digit count so the HUD can rescale
 * the score labels.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {
	
	public bool testBuild = false;
	[HideInInspector]
	public bool isScoreSaved = false;
	[HideInInspector]
	public bool isHighScoreRenewal = false;
	[HideInInspector]
	public bool tutorialOn = false;
	
	private string bgmVolumeKey;
	private string sfxVolumeKey;
	private string offlineHighScoreKey;
	private string playCountKey;
	private string levelKey;

	private int mLevel;
	public long highScoreOffline = 0;
	public long highScoreOnline = 0;
	public bool validOnline = false;

	public long highScore { 
		get 
		{
			return GameWorld.mFacebook.isLoggedin ? highScoreOnline : highScoreOffline;
		}
		set 
		{
			if (GameWorld.mFacebook.isLoggedin)
			{
				highScoreOnline = value;
				GameWorld.mGameHud.SendMessage("onNtfHighScoreChanged");
			}
			else  
			{
				highScoreOffline = value;
				GameWorld.mGameHud.SendMessage("onNtfHighScoreChanged");
			}
		}
	}

	public long mCurrentScore;
	public long currentScore { 
		get 
		{
			return mCurrentScore;
		}
		
		set 
		{
			mCurrentScore = value;
			FixScoreUIScaleByDigits();
		}
	}

	public int mScoreDigits;
	public int playCount;

	public int level {
		get 
		{
			return mLevel;
		}
		set
		{
			// Writes to PlayerPrefs only when the level actually changes.
			if (mLevel != value) 
			{
				mLevel = value;
				SaveLevel(mLevel);
			}
		}
	}

	void Awake () {
		isScoreSaved = false;
		
		bgmVolumeKey 		 = "CP_BgmVolume";
		sfxVolumeKey 		 = "CP_SfxVolume";
		offlineHighScoreKey  = "Cp_HighScore_Off";
		playCountKey		 = "CP_PlayCount";
		levelKey			 = "CP_LocalLevel";

        // 점수 데이타 parsing error를 고치기 위해 문자열로 바꾸어 줌.
        string sLocalScore = PlayerPrefs.GetString(offlineHighScoreKey, "0");
		// long.Parse throws on text that is not a whole number, so the stored value must stay
		// numeric.
		highScoreOffline = long.Parse(sLocalScore);
		// -1 marks that there is no online score yet; the HUD shows a negative high score as
		// blank.
		highScoreOnline = -1;
		validOnline = false;

		mLevel = PlayerPrefs.GetInt(levelKey, 0);
		playCount = PlayerPrefs.GetInt (playCountKey, 0);
		
		GameWorld.mBgm.volume = PlayerPrefs.GetFloat(bgmVolumeKey, 1);
		GameWorld.mSfx.volume = PlayerPrefs.GetFloat(sfxVolumeKey, 1);
		
		GameWorld.mOptionMenu.sliderBgm.sliderValue = GameWorld.mBgm.volume;
		GameWorld.mOptionMenu.sliderSfx.sliderValue = GameWorld.mSfx.volume;
		
		// The tutorial starts on only for a first play; GameManager can also switch it on at
		// PreIntro.
		tutorialOn = playCount == 0;
	}
	
	void Start () {
		currentScore = 0;
	}
	
	public void ResetInfo() {
		currentScore = 0;
	}
	
	public void SaveSoundVolume() {
		PlayerPrefs.SetFloat(bgmVolumeKey, GameWorld.mBgm.volume);
		PlayerPrefs.SetFloat(sfxVolumeKey, GameWorld.mSfx.volume);
	}
	
	public void IncPlayCount() {
		playCount++;
		PlayerPrefs.SetInt(playCountKey, playCount);
	}
	
	public void SaveLevel(int lv) {
		PlayerPrefs.SetInt(levelKey, lv);
	}
	
	public void SaveHighScore(long score) {
		if (GameWorld.mFacebook.isLoggedin)
		{
			highScore = score;

			if (validOnline)
			{
				 // Pushes the score to the Android side only once the online score is marked
				 // valid.
				 AndroidManager.Instance.activity.Call("SaveHighScore", score.ToString());
			}
		}
		else
		{
       		PlayerPrefs.SetString(offlineHighScoreKey, highScore.ToString());
			highScore = score;
		}
	}
	
	public void ResetScore() 
	{
		highScore = 0;
		currentScore = 0;
		PlayerPrefs.SetString(offlineHighScoreKey, "0");
	}

	public void AdjOnlineHighScore()
	{
		highScore = highScoreOnline;
	}

	public void AdjOfflineHighScore()
	{
		highScore = highScoreOffline;
	}

	public void CalcHighScore() 
	{
		// isScoreSaved tells the HUD at the next PreIntro that there is a last score to show.
		isScoreSaved = true;
		// Compares against the active high score, so a logged-in player's game is measured against
		// the online score.
		if (currentScore > highScore) 
		{
			highScore = currentScore;
			isHighScoreRenewal = true;
			SaveHighScore(highScore);
		}
		else 
		{
			isHighScoreRenewal = false;
		}
	}

	void FixScoreUIScaleByDigits()
	{
		// Counts the digits of the billions part only: 12,345,678,901 gives 12, which is two
		// digits, and any score under one billion gives 0.
		long billion = GameWorld.mGameInfo.currentScore / (1000 * 1000 * 1000);
		long digits = billion;
		int count = 0;

		// head count.
		while (digits > 0)
		{
			digits /= 10;
			++count;
		}

		// The HUD is told only when the count changes.
		if (mScoreDigits != count)
		{
			mScoreDigits = count;
			GameWorld.mGameHud.SendMessage("onNtfScoreDigitsChanged", count);
		}
	}

}
