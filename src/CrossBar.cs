/*
 * Holds an array of tk2d sprites for other code to use.
 */
using UnityEngine;

public class CrossBar : MonoBehaviour 
{
	public tk2dBaseSprite[] bars;
}
