using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game a test: fresh saved files (optionally pre-filled), the scene built, standard output captured.
/// Disposing it checks that nothing logged an error.
/// </summary>
public class Game : IDisposable
{
	// Saved prefs that keep the tutorial off: a high score of 100000 and one game played.
	public const string Played = "Cp_HighScore_Off\t100000\nCP_PlayCount\t1\n";

	public StringWriter output = new StringWriter();
	public string prefsFile = Path.GetTempFileName();
	public string androidFile = Path.GetTempFileName();
	TextWriter mOut = Console.Out;

	public Game(string prefs = "", string android = "")
	{
		File.WriteAllText(prefsFile, prefs);
		File.WriteAllText(androidFile, android);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		Environment.SetEnvironmentVariable("ANDROID_STATE_FILE", androidFile);
		Console.SetOut(output);
		Engine.Clear();
		UnityEngine.Random.seed = 1;
		Scene.Build();
		Engine.Step(1 / 30f);
	}

	public EGameState State
	{
		get { return GameWorld.mGM.gameState; }
	}

	public EBlockColor Target
	{
		get { return GameWorld.mMass.currColor; }
	}

	// Runs player commands; returns what they printed.
	public string Run(params string[] commands)
	{
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands)
			Program.Execute(command);
		return output.ToString().Substring(start);
	}

	public Block Cell(int m, int n)
	{
		return GameWorld.mBoard.gridInfo[m, n].bl;
	}

	public string Pref(string key)
	{
		foreach (string line in File.ReadAllLines(prefsFile))
		{
			if (line.StartsWith(key + "\t"))
				return line.Substring(key.Length + 1);
		}
		return null;
	}

	// Frame by frame until the state comes, at most the given seconds.
	public void Until(EGameState state, float seconds)
	{
		Until(() => State == state, seconds);
	}

	public void Until(Func<bool> done, float seconds)
	{
		for (int i = 0; !done(); ++i)
		{
			Assert.True(i < seconds * 30, "timed out in " + State);
			Run("wait 0.03");
		}
	}

	// A finger down on cell (m, n), then on each further cell given, one frame apart, then up.
	public string Swipe(int m, int n, params int[] cells)
	{
		string text = Run("press 0 " + (65 + 50 * m) + " " + (44 + 50 * n), "wait 0.1");
		for (int i = 0; i < cells.Length; i += 2)
			text += Run("move 0 " + (65 + 50 * cells[i]) + " " + (44 + 50 * cells[i + 1]), "wait 0.1");
		return text + Run("release 0", "wait 0.1");
	}

	// Clicks Play and, before the board fills, reserves it: rows from the bottom, 'x' gets the target
	// colour, every other cell a non-target colour; then waits for the play.
	public void Start(params string[] rows)
	{
		Run("click Play");
		Until(EGameState.PreIntro, 2);
		for (int n = 0; n < 8; ++n)
		{
			for (int m = 0; m < 8; ++m)
			{
				bool x = n < rows.Length && m < rows[n].Length && rows[n][m] == 'x';
				GameWorld.mBoard.ReserveBlockSpawning(m, n, (EBlockColor)(((int)Target + (x ? 0 : 1 + (m + n) % 4)) % 5));
			}
		}
		Until(EGameState.Play, 5);
	}

	public void Dispose()
	{
		Console.SetOut(mOut);
		File.Delete(prefsFile);
		File.Delete(androidFile);
		Assert.True(Debug.errorCount == 0, output.ToString());
	}
}
