// Plain stand-in for the game's Android activity, Facebook login and friends' score server, which are not rebuilt here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Keeps its state in the text file named by ANDROID_STATE_FILE (default android.txt): a line
/// "session 0" or "session 1", then one player a line "id TAB name TAB score", the device's own
/// account first.
/// </summary>
public class FacebookActivity
{
	static List<string[]> mScoreList = new List<string[]>();
	// checks left before a score-list request is answered
	int mChecksToAnswer = 0;
	bool mUpdated = false;

	static string StatePath()
	{
		string path = Environment.GetEnvironmentVariable("ANDROID_STATE_FILE");
		return string.IsNullOrEmpty(path) ? "android.txt" : path;
	}

	// Fills players (own account first) and returns whether a session is saved.
	static bool Load(List<string[]> players)
	{
		bool session = false;
		if (File.Exists(StatePath()))
		{
			string[] lines = File.ReadAllLines(StatePath());
			session = lines.Length > 0 && lines[0].Trim() == "session 1";
			for (int i = 1; i < lines.Length; i++)
			{
				if (lines[i].Trim().Length > 0)
					players.Add(lines[i].Split('\t'));
			}
		}
		if (players.Count == 0)
			players.Add(new string[] { "me", "Me", "0" });
		return session;
	}

	static void Save(bool session, List<string[]> players)
	{
		List<string> lines = new List<string>();
		lines.Add(session ? "session 1" : "session 0");
		foreach (string[] player in players)
			lines.Add(string.Join("\t", player));
		File.WriteAllLines(StatePath(), lines);
	}

	// Called when the game starts: requests of an earlier run are forgotten.
	public void RestoreFacebook()
	{
		mChecksToAnswer = 0;
		mUpdated = false;
		mScoreList.Clear();
		if (Load(new List<string[]>()))
			LoginFacebook();
	}

	public void LoginFacebook()
	{
		List<string[]> players = new List<string[]>();
		Load(players);
		Save(true, players);
		UnityPlayer.UnitySendMessage("Facebook", "onNtfLoggedIn", "");
		UnityPlayer.UnitySendMessage("Facebook", "onNtfUserInfoRecv", "");
	}

	public void LogoutFacebook()
	{
		List<string[]> players = new List<string[]>();
		Load(players);
		Save(false, players);
		UnityPlayer.UnitySendMessage("Facebook", "onNtfLoggedOut", "");
	}

	public void AppRequest()
	{
		Console.WriteLine("Facebook: invite sent to your friends.");
	}

	public void RequestScoreList()
	{
		mChecksToAnswer = 2;
	}

	// The game checks once a frame: the first check sends the request, the next answers it.
	public void CheckScoreListReq()
	{
		if (mChecksToAnswer == 0 || --mChecksToAnswer > 0)
			return;
		List<string[]> players = new List<string[]>();
		Load(players);
		mScoreList = players.OrderByDescending(p => long.Parse(p[2], CultureInfo.InvariantCulture)).ToList();
		mUpdated = true;
	}

	public bool IsScoreDataUpdated()
	{
		bool updated = mUpdated;
		mUpdated = false;
		return updated;
	}

	public void SaveHighScore(string score)
	{
		List<string[]> players = new List<string[]>();
		bool session = Load(players);
		players[0][2] = score;
		Save(session, players);
	}

	public void Toast(string text)
	{
		Console.WriteLine("Toast: " + text);
	}

	public static string GetUserID()
	{
		List<string[]> players = new List<string[]>();
		Load(players);
		return players[0][0];
	}

	public static int GetAwsPlayersNum()
	{
		return mScoreList.Count;
	}

	public static string GetAwsPlayerId(int i)
	{
		return mScoreList[i][0];
	}

	public static string GetAwsPlayerName(int i)
	{
		return mScoreList[i][1];
	}

	public static string GetAwsPlayerScore(int i)
	{
		return mScoreList[i][2];
	}
}
