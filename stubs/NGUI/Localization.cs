// Replacement for NGUI's Localization, written from its callers in src/.
using System;
using System.Collections.Generic;
using System.IO;

public class Localization
{
	static Localization mInst;

	string mLanguage;
	Dictionary<string, string> mTexts = new Dictionary<string, string>();

	static public Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = new Localization();
			}
			return mInst;
		}
	}

	// Setting it loads Resources/<language>.txt next to the program: one `key = value` a line.
	public string currentLanguage
	{
		get
		{
			return mLanguage;
		}
		set
		{
			mLanguage = value;
			mTexts.Clear();
			foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", value + ".txt")))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					mTexts[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
		}
	}

	public int GetKeyCount()
	{
		return mTexts.Count;
	}

	// A missing key gives the key itself.
	public string Get(string key)
	{
		string text;
		return mTexts.TryGetValue(key, out text) ? text : key;
	}
}
