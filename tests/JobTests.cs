/*
 * Plays the game end to end, one fresh Game per test: each test seeds the saved prefs text and the
 * Android state text, drives the scene with commands such as click, press and move via Swipe, key,
 * slide, send and wait, and then asserts on the GameWorld singletons, the prefs file and the
 * captured output. The tests share process-wide state such as environment variables,
 * Time.timeScale and the Engine's lists. That is why Game clears the Engine and reseeds Random on
 * construction, checks on dispose that no error was logged, and runs the tests one at a time.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test a job of the game, played through the scene as a player would.
/// </summary>
public class JobTests
{
	[Fact]
	public void StartShowsSavedSettingsAndRestoresSession()
	{
		// LANG is process-wide and the language is expected to follow it, so the old value is put
		// back in finally; otherwise later tests would run in Korean.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
			// The prefs text has one key, tab and value per line, and 1234 is expected in the HUD
			// with a thousands separator. The Android state is empty, so Facebook stays logged
			// out.
			using (Game g = new Game("CP_BgmVolume\t0.3\nCP_SfxVolume\t0.6\nCp_HighScore_Off\t1234\n"))
			{
				Assert.Equal(EGameState.MainMenu, g.State);
				Assert.Equal("Korean", Localization.instance.currentLanguage);
				Assert.Equal(0.3f, GameWorld.mOptionMenu.sliderBgm.sliderValue);
				Assert.Equal(0.6f, GameWorld.mOptionMenu.sliderSfx.sliderValue);
				Assert.Equal("1,234", GameWorld.mGameHud.highScoreLabel.text);
				Assert.False(GameWorld.mFacebook.isLoggedin);
			}
			Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
			// The prefs are empty, but the Android state opens with 'session 1' and a 'me' line
			// holding score 700. This game should come up logged in without a Login click, unlike
			// 'session 0' in the Facebook test, and the HUD shows 700 instead of the empty local
			// high score.
			using (Game g = new Game("", "session 1\nme\tMe\t700\n"))
			{
				g.Run("wait 0.1");
				Assert.Equal("English", Localization.instance.currentLanguage);
				Assert.True(GameWorld.mFacebook.isLoggedin);
				Assert.False(GameWorld.mMainMenu.btnLogin.active);
				Assert.Equal("700", GameWorld.mGameHud.highScoreLabel.text);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void RoundGoesFromPlayToResultAndBack()
	{
		// the round only ties the saved high score
		using (Game g = new Game("Cp_HighScore_Off\t100\n"))
		{
			// Until steps 0.03 s frames, so Until(Intro, 2) fails after at most 60 frames, with
			// the current state in its message.
			g.Run("click Play", "wait 0.6");
			Assert.Equal(EGameState.PreIntro, g.State);
			g.Until(EGameState.Intro, 2);
			Assert.True(GameWorld.mGameHud.readyGo.active);
			g.Until(EGameState.Play, 3);
			// m is the column and n the row from the bottom, as Game.Start and Swipe use them (x =
			// 65 + 50m, y = 44 + 50n). So (7, 7) is the top-right corner, and a block there means
			// the board has filled.
			Assert.NotNull(g.Cell(7, 7));
			g.Swipe(1, 5);	// the tutorial's first yellow
			Assert.Equal(100, GameWorld.mGameInfo.currentScore);
			// The Swipe above spent 0.2 s in waits, so with this wait and the next Until the round
			// must end between 59.2 and 60.2 s after Play began.
			g.Run("wait 59");
			Assert.Equal(EGameState.Play, g.State);
			g.Until(EGameState.Outro, 1);
			Assert.True(GameWorld.mGameHud.timeout.active);
			g.Until(EGameState.Result, 4);
			// The round's 100 only equals the saved 100, so the high score mark stays off and the
			// try-again message shows instead.
			Assert.Equal("100", GameWorld.mGameHud.resultScoreLabel.text);
			Assert.True(GameWorld.mGameHud.tryAgainMessage.active);
			Assert.False(GameWorld.mGameHud.highScoreMark.active);
			Assert.NotEqual("", Comment.instance.localComment.GetComponent<UILabel>().text);
			g.Until(EGameState.MainMenu, 4);
			// The prefs began with no play count, so this one finished round leaves it at 1.
			Assert.Equal("1", g.Pref("CP_PlayCount"));
			Assert.Equal("100", GameWorld.mGameHud.highScoreLabel.text);
		}
	}

	[Fact]
	public void ClearingBlocksScoresAndChangesColour()
	{
		using (Game g = new Game(Game.Played))
		{
			// Reserved target cells are (0,0), (1,0), (2,0), (5,5) and (7,7). Every other cell
			// gets (target + 1 + (m + n) % 4) % 5, which is never the target; for example, target
			// 2 at (3,0) gives (2 + 1 + 3) % 5 = 1.
			g.Start("xxx", "", "", "", "", ".....x", "", ".......x");
			EBlockColor target = g.Target;
			Assert.Contains("BlockScore(Clone): 100", g.Swipe(5, 5) + g.Run("show"));
			Assert.Equal(100, GameWorld.mGameInfo.currentScore);
			// A chain pays 1, 2, 3 times 100 while the ratio is still 1, so 100 + 600 = 700.
			g.Swipe(0, 0, 1, 0, 2, 0);
			Assert.Equal(700, GameWorld.mGameInfo.currentScore);
			Assert.True(g.Cell(0, 0) == null && g.Cell(2, 0) == null && g.Target == target);
			// (7,7) is the last of the five target cells, so clearing it is expected to change the
			// target and leave a Special block there. Tapping that block empties the cell, and 3 s
			// later a Normal block has refilled it.
			g.Swipe(7, 7);
			Assert.NotEqual(target, g.Target);
			Assert.Equal(EBlockType.Special, g.Cell(7, 7).type);
			g.Swipe(7, 7);
			Assert.Null(g.Cell(7, 7));
			g.Run("wait 3");
			Assert.Equal(EBlockType.Normal, g.Cell(7, 7).type);
		}
	}

	[Fact]
	public void SpecialBlockBurstsTargetColourOfItsRowAndColumn()
	{
		using (Game g = new Game(Game.Played))
		{
			// Only (3,3) gets the target colour, so tapping it clears the board's target cells and
			// leaves a Special there.
			g.Start("", "", "", "...x");
			g.Swipe(3, 3);
			Assert.Equal(EBlockType.Special, g.Cell(3, 3).type);
			// its kind is random: make it the cross bar, with a laser in its column that chains and fires over row 6
			Board board = GameWorld.mBoard;
			// Each cell is emptied with DestroyBlockForced before MakeSpecialBlockInstance puts
			// the chosen kind into it.
			board.DestroyBlockForced(g.Cell(3, 3));
			board.MakeSpecialBlockInstance(board.gridInfo[3, 3], 1);
			board.DestroyBlockForced(g.Cell(3, 6));
			board.MakeSpecialBlockInstance(board.gridInfo[3, 6], 0);
			// The snapshot lets the loop below tell removed cells (now null) from untouched ones
			// (still the same Block object).
			Block[,] before = new Block[8, 8];
			foreach (GridInfo grid in board.gridInfo)
				before[grid.m, grid.n] = grid.bl;
			g.Swipe(3, 3);
			// the cross bar's flash ends its tween half round
			g.Run("wait 0.6");
			// The precision argument 3 compares after rounding to 3 decimals. A half turn about z
			// has a half angle of 90°, so the quaternion's z is ±1 (sin 90°).
			Assert.Equal(1, Math.Abs(GameObject.Find("Flash").transform.localRotation.z), 3);
			g.Run("wait 0.4");
			int burst = 0;
			for (int m = 0; m < 8; ++m)
			{
				for (int n = 0; n < 8; ++n)
				{
					// A hit is a cell in column 3 or in row 3 or 6 that held a special block or
					// the target colour. The target is read after the burst.
					bool hit = (m == 3 || n == 3 || n == 6) && (before[m, n].blockColor == g.Target || before[m, n].type == EBlockType.Special);
					Assert.True(hit ? g.Cell(m, n) == null : g.Cell(m, n) == before[m, n], m + "," + n);
					burst += hit ? 1 : 0;
				}
			}
			// The two specials at (3,3) and (3,6) count as 2 hits, so more than 3 means at least
			// two target blocks burst too.
			Assert.True(burst > 3);
		}
	}

	[Fact]
	public void TutorialLeadsFromTapsToSwipesToNormalPlay()
	{
		// No prefs at all, so the tutorial runs; Game.Played is what keeps it off elsewhere.
		using (Game g = new Game())
		{
			g.Run("click Play");
			g.Until(EGameState.Play, 5);
			Tutorial tuto = GameWorld.mBoard.howToPlay;
			Assert.True(tuto.enabled && GameWorld.mGameInfo.tutorialOn);
			Assert.Equal(EBlockColor.Yellow, g.Target);
			int yellow = 0, pink = 0;
			foreach (GridInfo grid in GameWorld.mBoard.gridInfo)
			{
				yellow += grid.bl.blockColor == EBlockColor.Yellow ? 1 : 0;
				pink += grid.bl.blockColor == EBlockColor.Pink ? 1 : 0;
			}
			Assert.True(yellow == 3 && pink == 6 && g.Cell(1, 5).blockColor == EBlockColor.Yellow && g.Cell(2, 2).blockColor == EBlockColor.Pink);
			g.Run("wait 3");
			Assert.True(tuto.touchSigns[0].active);
			// The first two yellow taps leave the tutorial in phase 0. The third, at (6,0), moves
			// it to phase 1, makes pink the target and leaves a bar block in the cell.
			g.Swipe(1, 5);
			g.Swipe(6, 4);
			Assert.Equal(0, tuto.phase);
			g.Swipe(6, 0);
			Assert.Equal(1, tuto.phase);
			Assert.Equal(EBlockColor.Pink, g.Target);
			Assert.Equal("BarBlock(Clone)", g.Cell(6, 0).name);
			Assert.True(tuto.swipeSigns[0].active && tuto.swipeSigns[1].active);
			// These two swipes take 2 and then 3 pink blocks.
			g.Swipe(3, 6, 4, 6);
			g.Swipe(2, 1, 2, 2, 2, 3);
			// three taps at ratio 1, then 1 + 2 and 1 + 2 + 3 times 103 (ratio 1.03 after three blocks)
			Assert.Equal(300 + 9 * 103, GameWorld.mGameInfo.currentScore);
			// (3,3) is the sixth and last pink. Tapping it ends the tutorial (phase 2, disabled,
			// tutorialOn off), leaves a laser block and changes the target.
			g.Swipe(3, 3);
			Assert.Equal(2, tuto.phase);
			Assert.Equal("LaserBlock(Clone)", g.Cell(3, 3).name);
			Assert.False(tuto.enabled || GameWorld.mGameInfo.tutorialOn);
			Assert.NotEqual(EBlockColor.Pink, g.Target);
			// One second later every cell has a block again.
			g.Run("wait 1");
			foreach (GridInfo grid in GameWorld.mBoard.gridInfo)
				Assert.NotNull(grid.bl);
		}
	}

	[Fact]
	public void OptionMenuPausesContinuesRestartsAndLeaves()
	{
		using (Game g = new Game(Game.Played))
		{
			MenuUI menu = GameWorld.mOptionMenu;
			// With Played prefs the tutorial is off and the TutoOff button shows. Clicking it
			// turns the tutorial on and swaps in TutoOn, and clicking TutoOn turns it back off.
			g.Run("click Option", "wait 0.5");
			Assert.True(menu.isOpened && menu.btnTutoOff.active && !menu.btnTutoOn.active);
			g.Run("click TutoOff");
			Assert.True(GameWorld.mGameInfo.tutorialOn && menu.btnTutoOn.active);
			g.Run("click TutoOn");
			Assert.False(GameWorld.mGameInfo.tutorialOn);
			// With testBuild set, the Credit click is expected to zero the high score in memory
			// and in the prefs file.
			GameWorld.mGameInfo.testBuild = true;
			g.Run("click Credit");
			Assert.True(menu.creditPage.active && !menu.staticItems.active && GameWorld.mGameInfo.highScore == 0);
			Assert.Equal("0", g.Pref("Cp_HighScore_Off"));
			g.Run("click BackInCredit", "slide SfxSlider 0.2", "click Close", "wait 0.5");
			Assert.False(menu.creditPage.active || menu.isOpened);
			Assert.Equal("0.2", g.Pref("CP_SfxVolume"));
			g.Run("click Play");
			g.Until(EGameState.Play, 5);
			g.Run("click Option");
			// Opening the menu during play sets timeScale to 0. While it stays open, taps do
			// nothing and remainPlayTime stays the same after 2 s.
			Assert.Equal(0, Time.timeScale);
			g.Run("wait 0.5");
			// the reset high score brings the tutorial back: the open menu leaves its yellow be
			g.Swipe(1, 5);
			Assert.Equal(EBlockState.Idle, g.Cell(1, 5).state);
			int time = GameWorld.mBoard.remainPlayTime;
			g.Run("wait 2");
			Assert.True(menu.isOpened && time == GameWorld.mBoard.remainPlayTime);
			// Continue closes the menu and restores timeScale 1. Restart goes back to PreIntro,
			// and MainMenu leaves the round with timeScale back at 1.
			g.Run("click Continue", "wait 0.5");
			Assert.True(!menu.isOpened && Time.timeScale == 1);
			g.Run("click Option", "wait 0.5", "click Restart", "wait 0.5");
			Assert.Equal(EGameState.PreIntro, g.State);
			g.Until(EGameState.Play, 5);
			g.Run("click Option", "wait 0.5", "click MainMenu", "wait 0.5");
			Assert.True(g.State == EGameState.MainMenu && Time.timeScale == 1);
		}
	}

	[Fact]
	public void DeviceKeysToggleMenuLeaveResultAndQuit()
	{
		using (Game g = new Game(Game.Played))
		{
			// On the main menu, the Menu key opens the options and Escape closes them without
			// quitting.
			g.Run("key Menu", "wait 0.5");
			Assert.True(GameWorld.mOptionMenu.isOpened);
			g.Run("key Escape", "wait 0.5");
			Assert.False(GameWorld.mOptionMenu.isOpened || Application.hasQuit);
			g.Run("click Play");
			g.Until(EGameState.Play, 5);
			// During play, Escape opens the menu and pauses (timeScale 0), and Menu closes it and
			// resumes.
			g.Run("key Escape", "wait 0.5");
			Assert.True(GameWorld.mOptionMenu.isOpened && Time.timeScale == 0);
			g.Run("key Menu", "wait 0.5");
			Assert.True(!GameWorld.mOptionMenu.isOpened && Time.timeScale == 1);
			// 65 s is at most 1950 frames of 0.03 s, which leaves room for the whole round.
			g.Until(EGameState.Result, 65);
			// From Result, Escape goes back to the main menu; a second Escape on the main menu
			// quits.
			g.Run("key Escape", "wait 0.1");
			Assert.Equal(EGameState.MainMenu, g.State);
			g.Run("key Escape", "wait 0.1");
			Assert.True(Application.hasQuit);
		}
	}

	[Fact]
	public void LevelRisesWithScoreAndShowsItsMarks()
	{
		using (Game g = new Game())
		{
			LevelMgr level = GameWorld.mLevelMgr;
			// Before any level is reached, the team logo shows and the first emblem is hidden.
			Assert.True(GameWorld.mGameHud.teamLogo.active && !level.emblems[0].active);
			g.Start("xxxxxxxx");
			// An eight-block chain at ratio 1 pays (1 + 2 + ... + 8) × 100 = 36 × 100 = 3600.
			g.Swipe(0, 0, 1, 0, 2, 0, 3, 0, 4, 0, 5, 0, 6, 0, 7, 0);
			Assert.Equal(3600, GameWorld.mGameInfo.currentScore);
			g.Until(EGameState.Result, 65);
			// 3600 beats the empty high score, so both marks show at Result. The score is saved,
			// and the level rises to 1 and is saved as CP_LocalLevel.
			Assert.True(GameWorld.mGameHud.levelupMark.active && GameWorld.mGameHud.highScoreMark.active);
			Assert.Equal("3600", g.Pref("Cp_HighScore_Off"));
			Assert.Equal(1, GameWorld.mGameInfo.level);
			Assert.Equal("1", g.Pref("CP_LocalLevel"));
			g.Until(EGameState.MainMenu, 4);
			// Back on the main menu, the first emblem shows and plays its animation, and the team
			// logo is hidden.
			Assert.True(level.emblems[0].active && level.emblems[0].animation.isPlaying);
			Assert.False(level.emblems[1].active || GameWorld.mGameHud.teamLogo.active);
		}
	}

	[Fact]
	public void FacebookLoginRanksFriendsInvitesAndLogsOut()
	{
		// The local high score is 250. 'session 0' keeps Facebook logged out until Login is
		// clicked. My score is 700, against friends with 1200, 700 and 300.
		using (Game g = new Game("Cp_HighScore_Off\t250\n", "session 0\nme\tMe\t700\nf1\tAnn\t1200\nf2\tBob\t700\nf3\tCid\t300\n"))
		{
			MainMenu menu = GameWorld.mMainMenu;
			Assert.True(menu.btnLogin.active && !menu.myRanking.active);
			Assert.Contains("Sound: FbBtnClicked", g.Run("click Login", "wait 0.2"));
			Assert.True(GameWorld.mFacebook.isLoggedin && !menu.btnLogin.active);
			// Only Ann's 1200 is above my 700, so my rank is 2. The friends rank 1, 2 and 3 in
			// score order. While logged in, the HUD shows the Facebook 700 instead of the local
			// 250.
			Assert.Equal("2", menu.myRankingLabel.text);
			Assert.Equal("700", GameWorld.mGameHud.highScoreLabel.text);
			Assert.Equal("1", menu.leaderBoard.GetRanking("f1"));
			Assert.Equal("2", menu.leaderBoard.GetRanking("f2"));
			Assert.Equal("3", menu.leaderBoard.GetRanking("f3"));
			// ArrowRight moves to page 1, and Logout resets it to page 0.
			g.Run("click ArrowRight", "wait 0.5");
			Assert.Equal(1, menu.curPageIndex);
			Assert.Contains("Facebook: invite sent", g.Run("click Invite"));
			g.Run("click Logout", "wait 0.5");
			Assert.False(GameWorld.mFacebook.isLoggedin || menu.myRanking.active);
			Assert.True(menu.btnLogin.active && menu.curPageIndex == 0);
			Assert.Equal("250", GameWorld.mGameHud.highScoreLabel.text);
			// After logout, the Android state file still begins 'session 0'.
			Assert.StartsWith("session 0", System.IO.File.ReadAllText(g.androidFile));
			Assert.Contains("Toast: Compete with your FACEBOOK friends!", g.Run("send GM IntroduceFacebook"));
			// A second login gives the same ranks as the first.
			g.Run("click Login", "wait 0.2");
			Assert.Equal("2", menu.myRankingLabel.text);
			Assert.Equal("1", menu.leaderBoard.GetRanking("f1"));
			Assert.Equal("2", menu.leaderBoard.GetRanking("f2"));
			Assert.Equal("3", menu.leaderBoard.GetRanking("f3"));
		}
	}

	[Fact]
	public void YouTubeButtonOpensTheAddress()
	{
		using (Game g = new Game())
		{
			// The click prints an Opening line with the site's address.
			Assert.Contains("Opening https://www.youtube.com/", g.Run("click YouTube"));
		}
	}

	[Fact]
	public void SoundsPlayAtTheirVolumes()
	{
		using (Game g = new Game(Game.Played))
		{
			// The sliders set the music to 0.4 and the effects to 0.7. The Play click sound then
			// uses 0.7. By Play, the start bell has sounded at 0.7, followed, with any lines
			// between, by one of Bgm1 to Bgm6 looping at 0.4.
			g.Run("click Option", "wait 0.5", "slide BgmSlider 0.4", "slide SfxSlider 0.7", "click Close", "wait 0.5");
			Assert.Equal("0.4", g.Pref("CP_BgmVolume"));
			Assert.Contains("Sound: Play! at volume 0.7", g.Run("click Play"));
			g.Until(EGameState.Play, 5);
			Assert.Matches(@"Sound: GameStartBell at volume 0.7\n(.*\n)*Sound: Bgm[1-6] \(loop\) at volume 0.4", g.output.ToString());
		}
	}

	[Fact]
	public void EffectsRunOnScoreTimeOutAndLoading()
	{
		// A play count with no high score, and a logged-in session whose score is 50.
		using (Game g = new Game("CP_PlayCount\t1\n", "session 1\nme\tMe\t50\n"))
		{
			GameHud hud = GameWorld.mGameHud;
			g.Start("xx");
			g.Swipe(0, 0);
			// The first UILabel under the effect manager is the score pop-up of the tap just made.
			UILabel label = GameWorld.mEffectMgr.GetComponentsInChildren<UILabel>()[0];
			Transform pop = label.transform;
			Assert.Equal("100", label.text);
			float y = pop.localPosition.y, alpha = label.GetComponent<tk2dSprite>().color.a;
			// Just after the tap, the pop-up is partway up (between 190 and 250) and partly faded.
			Assert.True(y > 190 && y < 250 && alpha < 1);
			Assert.Contains(hud.MusicNotesL[0].renderer.material.name, new[] { "NoteRed", "NoteYellow" });
			Assert.True(Array.Exists(hud.MusicNotesL, p => p.isPlaying) && Array.Exists(hud.MusicNotesR, p => p.isPlaying));
			Assert.True(hud.musicSpeakerL.animation.isPlaying && hud.musicSpeakerR.animation.isPlaying);
			// 0.37 s later it has reached its end: y is exactly 250 and alpha is 0.
			g.Run("wait 0.37");
			Assert.True(pop.localPosition.y == 250 && label.GetComponent<tk2dSprite>().color.a == 0);
			// the pop-up, back in its pool, plays again from its start (a frame ahead at most: it was started before)
			g.Run("wait 0.1");
			g.Swipe(1, 0);
			// The same label object comes back. It is no more than 5 above the first reading and
			// within 0.1 of its alpha, which means it restarted.
			Assert.True(GameWorld.mEffectMgr.GetComponentsInChildren<UILabel>()[0] == label && pop.localPosition.y < y + 5 && label.GetComponent<tk2dSprite>().color.a > alpha - 0.1f);
			// 1.1 s into Outro, every HUD background sprite is transparent, and the
			// SpriteFadeAlpha component has gone from the HUD.
			g.Until(EGameState.Outro, 61);
			g.Run("wait 1.1");
			Assert.True(Array.TrueForAll(hud.bg, b => b.color.a == 0) && hud.GetComponent<SpriteFadeAlpha>() == null);
			g.Until(EGameState.MainMenu, 8);
			Transform icon = GameWorld.mMainMenu.loadingIcon.transform;
			// Two taps of 100 make 200, which beats the saved 50 and is written to the Android
			// state file.
			Assert.Contains("me\tMe\t200", System.IO.File.ReadAllText(g.androidFile));
			float w = icon.rotation.w;
			// the round's new high score makes the list stale: page 1 asks again, the icon turns till it comes
			g.Run("click ArrowRight", "wait 0.5");
			// The icon's rotation changed while it was shown (w fell), and it is hidden again once
			// the list has come.
			Assert.True(icon.rotation.w < w && !icon.gameObject.active);
		}
	}

	[Fact]
	public void GameStateSwapsPanelsAndStartsRound()
	{
		using (Game g = new Game(Game.Played))
		{
			// Sending onEnterGame starts a round without the Play click. onEnterMainMenu moves the
			// play panel to x 481 and the main menu panel to x 0.
			g.Run("send GameState onEnterGame");
			Assert.Equal(EGameState.PreIntro, g.State);
			g.Until(EGameState.Play, 5);
			g.Run("send GameState onEnterMainMenu");
			Assert.Equal(481, GameWorld.mGM.panGamePlay.transform.localPosition.x);
			Assert.Equal(0, GameWorld.mGM.panMainMenu.transform.localPosition.x);
		}
	}
}
