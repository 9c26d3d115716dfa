/*
 * Drives the options panel that serves as both the main-menu options and the in-game pause menu.
 * Button handlers record focusedBtn and flip the option button's tween direction; when a tween
 * finishes, onSwitchMenu dispatches on focusedBtn to open or close the panel and to forward
 * restart or main-menu requests to GameWorld.mGM. inGame, set by FrameForMainMenu or
 * FrameForPausedMenu, decides whether the panel pauses time and board touch. The tutorial on/off
 * buttons mirror GameInfo.tutorialOn.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour
{
	public GameObject btnOptionMenu = null;
	public GameObject btnContinue = null;
	public GameObject btnRestart = null;
	public GameObject btnMainMenu = null;
	public GameObject btnTutorial = null;
	public GameObject btnCredit = null;
	public GameObject btnClose = null;
	public GameObject btnPlay = null;
	public GameObject btnBackInCredit = null;

	public GameObject creditPage = null;

	public GameObject gameVersion = null;

	public GameObject btnTutoOn = null;
	public GameObject btnTutoOff = null;

	[HideInInspector]
	public bool isOpened = false;

	public Vector3 initMenuPos;

	public UISlider sliderBgm = null;
	public UISlider sliderSfx = null;

	public GameObject staticItems = null;

	private UILabel versionLabel = null;
	private GameObject focusedBtn = null;
	private bool inGame = false;

	void Awake()
	{
		inGame = false;
		TweenTransform tweenTransComp = GetComponent<TweenTransform>();
		if (tweenTransComp)
		{
			// Captured once so both Frame methods can snap the panel back to the tween's start
			// position.
			initMenuPos = tweenTransComp.from.localPosition;
		}
	}

	public void SetActiveOption(bool active)
	{
		btnOptionMenu.collider.enabled = active;
	}

	public void ClickMenuByButton()
	{
		// Honors SetActiveOption: a disabled collider also blocks this programmatic click.
		if (btnOptionMenu.collider.enabled)
		{
			btnOptionMenu.SendMessage("OnClick");
		}
	}

	void onOptionMenuClick(GameObject btnObj)
	{
		focusedBtn = btnObj;

		if (btnOptionMenu)
		{
			UIButtonTween btnTween = btnOptionMenu.GetComponent<UIButtonTween>();

			// Each click flips the direction; the Forward branch plays the open sound and blocks
			// the Play button until ShowMenuOff re-enables it.
			if (btnTween.playDirection == AnimationOrTween.Direction.Forward)
			{
				btnTween.playDirection = AnimationOrTween.Direction.Reverse;
				if (btnPlay)
				{
					btnPlay.collider.enabled = false;
				}
				// Refreshes the tutorial toggle to match GameInfo.tutorialOn.
				if (btnTutorial.active)
				{
					if (GameWorld.mGameInfo.tutorialOn)
					{
						onTutorialOn();
					}
					else
					{
						onTutorialOff();
					}
				}

				GameWorld.mSfx.PlaySfxSound("OptionMenuOpen");
			}
			else
			{
				btnTween.playDirection = AnimationOrTween.Direction.Forward;

				GameWorld.mSfx.PlaySfxSound("OptionMenuClose");
			}
		}

		if (inGame)
		{
			// Time freezes on every in-game click, open or close; ShowMenuOff restores scale 1.
			Time.timeScale = 0.0f;
		}

		GameWorld.mSfx.PlaySfxSound("ButtonClicked");
	}

	void onCloseMenu(GameObject btnObj)
	{
		focusedBtn = btnObj;
		UIButtonTween btnTween = btnOptionMenu.GetComponent<UIButtonTween>();
		// Forces Forward so the next option click takes the open branch again.
		btnTween.playDirection = AnimationOrTween.Direction.Forward;
		if (btnPlay)
		{
			btnPlay.collider.enabled = false;
		}

		GameWorld.mSfx.PlaySfxSound("ButtonClicked");
	}

	void onSwitchMenu(UITweener tweener)
	{
		// Called when a tween ends; focusedBtn tells which button started it.
		if (focusedBtn == btnOptionMenu)
		{
			if (tweener.direction == AnimationOrTween.Direction.Forward)
			{
				ShowMenuOn();
			}
			else
			{
				ShowMenuOff();
			}
		}
		else if (focusedBtn == btnContinue)
		{
			ShowMenuOff();
		}
		else if (focusedBtn == btnRestart)
		{
			ShowMenuOff();
			// The panel is closed before the game manager is told to restart.
			GameWorld.mGM.SendMessage("onRestartGame");
		}
		else if (focusedBtn == btnMainMenu)
		{
			ShowMenuOff();
			GameWorld.mGM.SendMessage("onReturnToMainMenu");
		}
		else if (focusedBtn == btnClose)
		{
			ShowMenuOff();
		}
	}

	void onEnterCredit()
	{
		ShowCreditPage(true);
		ShowItemsForMainMenu(false);
		ShowStaticItems(false);

		// Test builds reset scores here and reprint the HUD labels, e.g. 12345 as 12,345.
		if (GameWorld.mGameInfo.testBuild)
		{
			GameWorld.mGameInfo.ResetScore();
			GameWorld.mGameHud.highScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.highScore);
			GameWorld.mGameHud.lastScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.currentScore);
			GameWorld.mGameHud.resultScoreLabel.text = string.Format("{0:#,0}", GameWorld.mGameInfo.currentScore);
		}
	}

	void onBackToOption()
	{
		ShowCreditPage(false);
		ShowItemsForMainMenu(true);
		ShowStaticItems(true);

		if (btnTutorial.active)
		{
			if (GameWorld.mGameInfo.tutorialOn)
			{
				onTutorialOn();
			}
			else
			{
				onTutorialOff();
			}
		}
	}

	void onNtfTutorialSwitched()
	{
		if (GameWorld.mGameInfo.tutorialOn)
		{
			// Inverts the current setting.
			onTutorialOff();
		}
		else
		{
			onTutorialOn();
		}
	}

	void onTutorialOn()
	{
		GameWorld.mGameInfo.tutorialOn = true;

		btnTutoOn.SetActiveRecursively(true);
		btnTutoOff.SetActiveRecursively(false);
	}

	void onTutorialOff()
	{
		GameWorld.mGameInfo.tutorialOn = false;

		btnTutoOn.SetActiveRecursively(false);
		btnTutoOff.SetActiveRecursively(true);
	}

	private void ShowCreditPage(bool show)
	{
		creditPage.SetActiveRecursively(show);
	}

	private void ShowMenuOn()
	{
		isOpened = true;

		if (inGame)
		{
			Time.timeScale = 0.0f;
			// Touch is disabled only in game, but ShowMenuOff re-enables it in both modes.
			GameWorld.mBoard.touchEnabled = false;
		}
	}

	private void ShowMenuOff()
	{
		isOpened = false;
		if (btnPlay)
		{
			btnPlay.collider.enabled = true;
		}

		if (inGame)
		{
			Time.timeScale = 1.0f;
		}
		else
		{
			// On the main menu, closing also leaves the credit page and restores the option items.
			onBackToOption();
		}

		// Slider volumes are persisted on every close.
		GameWorld.mGameInfo.SaveSoundVolume();

		GameWorld.mBoard.touchEnabled = true;
	}

	public void FrameForMainMenu()
	{
		// ShowMenuOff runs before inGame changes, so leaving a paused game restores time scale 1
		// first.
		ShowMenuOff();

		gameObject.transform.localPosition = initMenuPos;

		ShowItemsForMainMenu(true);
		ShowItemsForPaused(false);

		inGame = false;
	}

	public void FrameForPausedMenu()
	{
		// Runs while inGame still has its old value; e.g. coming from the main menu this also
		// calls onBackToOption.
		ShowMenuOff();

		gameObject.transform.localPosition = initMenuPos;

		ShowItemsForMainMenu(false);
		ShowItemsForPaused(true);

		inGame = true;
	}

	private void ShowItemsForMainMenu(bool show)
	{
		if (btnTutorial)
		{
			btnTutorial.SetActiveRecursively(show);
		}
		if (btnCredit)
		{
			btnCredit.SetActiveRecursively(show);
		}
		if (btnClose)
		{
			btnClose.SetActiveRecursively(show);
		}
		if (gameVersion)
		{
			gameVersion.SetActiveRecursively(show);
		}
	}

	private void ShowItemsForPaused(bool show)
	{
		if (btnContinue)
		{
			btnContinue.SetActiveRecursively(show);
		}
		if (btnRestart)
		{
			btnRestart.SetActiveRecursively(show);
		}
		if (btnMainMenu)
		{
			btnMainMenu.SetActiveRecursively(show);
		}
	}

	private void ShowStaticItems(bool show)
	{
		staticItems.SetActiveRecursively(show);
	}

	void onNtfBgmSliderChanged(float value)
	{
		// Applied immediately; saved only when the menu closes.
		GameWorld.mBgm.volume = value;
	}

	void onNtfSfxSliderChanged(float value)
	{
		GameWorld.mSfx.volume = value;
	}

	void onNtfSfxThumbClicked()
	{
		GameWorld.mSfx.PlaySfxSound("Pop1");
	}
}
