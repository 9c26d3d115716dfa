/*
 * Tests game rules through a disposable Game harness, reading board, HUD, score and comment state
 * through GameWorld's static members. Each test either sets that state directly or drives the
 * harness with swipes, clicks and waits, then checks cells, labels, prefs or a file. Draw serves
 * the block-colour test: it loads six slot counts and tallies many picks per colour.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, related cases grouped in one test each.
/// </summary>
public class RuleTests
{
	[Fact]
	public void ChooseBlockColorPrefersMissingThenWeighsSortedSlots()
	{
		using (Game g = new Game())
		{
			Board board = GameWorld.mBoard;
			// Slots 2 and 5 hold no blocks, and a single call is expected to give Green.
			int[] nums = { 1, 1, 0, 1, 1, 0 };
			for (int i = 0; i < 6; ++i)
				board.blockNumInfos[i].num = nums[i];
			Assert.Equal(EBlockColor.Green, board.ChooseBlockColor());
			// sorted most first: Black, Blue, Green, Yellow, Pink; Extra sits in slot 5, never picked
			int[] drawn = Draw(board, new int[] { 6, 5, 4, 3, 2, 0 });
			Assert.Equal(0, drawn[5]);
			// Counts must rise from slot 0 to slot 4, the reverse of the counts 6 down to 2 that
			// were loaded.
			for (int i = 0; i < 4; ++i)
				Assert.True(drawn[i] > 0 && drawn[i] < drawn[i + 1], string.Join(",", drawn));
			// Extra in slot 0 stands for a random colour: Pink, in slot 5, comes only through it
			drawn = Draw(board, new int[] { 6, 5, 4, 3, 2, 9 });
			// With 9 in slot 0, slot 5 is never drawn, and slot 4 must show up but in fewer than
			// 150 of 3000 draws, under five percent.
			Assert.True(drawn[5] == 0 && drawn[4] > 0 && drawn[4] < 150, string.Join(",", drawn));
		}
	}

	[Fact]
	public void SwipeStopsAtGapOrOtherColour()
	{
		using (Game g = new Game(Game.Played))
		{
			g.Start("xx.x.x", "xxx", "xxx..x", "", "", "", "", ".......x");
			g.Swipe(0, 0, 1, 0, 3, 0);
			Assert.True(g.Cell(1, 0) == null && g.Cell(2, 0) != null && g.Cell(3, 0).blockColor == g.Target);
			g.Swipe(5, 0, 5, 2);
			Assert.True(g.Cell(5, 0) == null && g.Cell(5, 1) != null && g.Cell(5, 2).blockColor == g.Target);
			g.Swipe(1, 1);
			g.Swipe(0, 1, 2, 1);
			Assert.True(g.Cell(0, 1) == null && g.Cell(2, 1).blockColor == g.Target);
			// nothing between: one move over two cells takes both, with the chain bonus
			long score = GameWorld.mGameInfo.currentScore;
			g.Swipe(0, 2, 2, 2);
			Assert.True(g.Cell(1, 2) == null && g.Cell(2, 2) == null);
			// Two cells cleared in one move add exactly 600 to the score, chain bonus included.
			Assert.Equal(score + 600, GameWorld.mGameInfo.currentScore);
		}
	}

	[Fact]
	public void PlayTimeTruncatesEachTimeOnItsOwn()
	{
		using (Game g = new Game(Game.Played))
		{
			g.Run("click Play");
			g.Until(EGameState.Play, 5);
			// Waits up to 61 seconds; by 59.85 seconds elapsed the remaining time already reads 1,
			// and 0.03 seconds later the label still shows 1 in Play.
			g.Until(() => GameWorld.mBoard.curElapsedPlayTime >= 59.85f, 61);
			Assert.Equal(1, GameWorld.mBoard.remainPlayTime);
			g.Run("wait 0.03");
			Assert.True(g.State == EGameState.Play && GameWorld.mGameHud.gameTime.text == "1");
			g.Until(EGameState.Outro, 0.2f);
		}
	}

	[Fact]
	public void ScoreLabelsShrinkWithBillionDigits()
	{
		using (Game g = new Game())
		{
			GameHud hud = GameWorld.mGameHud;
			// 2.5 billion maps to scale 55, 123 billion to 49 and zero to 61; both labels are
			// checked, one on x and one on y.
			long[] scores = { 2500000000, 123000000000, 0 };
			int[] sizes = { 55, 49, 61 };
			for (int i = 0; i < 3; ++i)
			{
				GameWorld.mGameInfo.currentScore = scores[i];
				Assert.Equal(sizes[i], hud.resultScoreLabel.transform.localScale.x);
				Assert.Equal(sizes[i], hud.lastScoreLabel.transform.localScale.y);
			}
		}
	}

	[Fact]
	public void CommentsFollowScoreBounds()
	{
		using (Game g = new Game())
		{
			// 2000 still gives comment0, 2001 and 10000 give comment1, and 10001 gives comment2,
			// with comment3 at every score; twenty plays gather the keys a random pick can reach.
			long[] scores = { 2000, 2001, 10000, 10001 };
			string[] keys = { "comment0 comment3", "comment1 comment3", "comment1 comment3", "comment2 comment3" };
			for (int i = 0; i < 4; ++i)
			{
				GameWorld.mGameInfo.currentScore = scores[i];
				SortedSet<string> found = new SortedSet<string>();
				for (int j = 0; j < 20; ++j)
				{
					Comment.instance.PlayComment();
					found.Add(Comment.instance.localComment.key);
				}
				Assert.Equal(keys[i], string.Join(" ", found));
			}
			Assert.Equal(Localization.instance.Get(Comment.instance.localComment.key), Comment.instance.localComment.GetComponent<UILabel>().text);
		}
	}

	[Fact]
	public void HighScoreUsesTheSlotOfTheLoginState()
	{
		// The first string seeds an offline high score of 300, the second a logged-in record of
		// 800.
		using (Game g = new Game("Cp_HighScore_Off\t300\n", "session 0\nme\tMe\t800\n"))
		{
			GameInfo info = GameWorld.mGameInfo;
			// offline, the previous high score is what gets written
			info.SaveHighScore(500);
			Assert.Equal("300", g.Pref("Cp_HighScore_Off"));
			Assert.Equal("500", GameWorld.mGameHud.highScoreLabel.text);
			g.Run("click Login", "wait 0.2");
			Assert.Equal(800, info.highScore);
			info.SaveHighScore(1000);
			Assert.Contains("me\tMe\t1000", File.ReadAllText(g.androidFile));
			// Saving while logged in writes the file, leaving the offline pref at 300 while
			// highScoreOffline holds 500.
			Assert.True(g.Pref("Cp_HighScore_Off") == "300" && info.highScoreOffline == 500);
		}
	}

	static int[] Draw(Board board, int[] nums)
	{
		for (int i = 0; i < 6; ++i)
			board.blockNumInfos[i].num = nums[i];
		int[] drawn = new int[6];
		// The colour's enum value indexes the tally, so it must lie in 0 to 5.
		for (int i = 0; i < 3000; ++i)
			++drawn[(int)board.ChooseBlockColor()];
		return drawn;
	}
}
