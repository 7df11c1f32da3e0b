using UnityEngine;

/// <summary>
/// Scales values from the 960 x 640 layout to the screen, as SmoothFollow's own getX and getY do.
/// </summary>
public static class Utils
{
	public static float getX(float valX)
	{
		float val = valX / 960 * 100;
		return val / 100 * Screen.width;
	}

	public static float getY(float valY)
	{
		float val = valY / 640 * 100;
		return val / 100 * Screen.height;
	}

	/// <summary>
	/// Fits a sprite's scale to the screen; at 960 x 640 it stays as it is.
	/// </summary>
	public static void makeMultiresObject(Transform obj)
	{
		Vector3 scale = obj.localScale;
		obj.localScale = new Vector3(getX(scale.x), getY(scale.y), scale.z);
	}
}
