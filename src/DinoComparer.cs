using System.Collections;

/// <summary>
/// Orders BlockNumInfos by count, most blocks first, so the last slots hold the rarest colours.
/// </summary>
public class DinoComparer : IComparer
{
	public int Compare(object x, object y)
	{
		return ((BlockNumInfo)y).num.CompareTo(((BlockNumInfo)x).num);
	}
}
