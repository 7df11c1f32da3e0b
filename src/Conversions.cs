/*
 * Unit factors: multiply metres per second by 1.94 for knots, metres by 3.28 for feet.
 */
using UnityEngine;

public class Conversions
{
	public static float MetersPerSecondToKnots = 1.94f;
	public static float MetersToFeet = 3.28f;
}
