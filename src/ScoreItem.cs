/*
 * A leaderboard row: its three labels and the numeric score used for ranking.
 */
using UnityEngine;

public class ScoreItem : MonoBehaviour
{
	public UILabel rank = null;
	public UILabel playerName = null;
	public UILabel score = null;

	public long scoreValue = 0;
}
