using UnityEngine;

/// <summary>
/// State of one finger's swipe over the board.
/// </summary>
public class TouchInputInfo
{
	public bool newTouchOver;
	public GridInfo lastTouchOnGrid;
	public Vector2 lastTouchOnPos;
	public int swipeCount;
}
