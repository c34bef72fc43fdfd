/*
 * Gives the main camera's view size in scene units: height is twice orthographicSize, width that
 * times aspect, so size 5 at aspect 1.5 gives 10 high, 15 wide.
 */
using UnityEngine;

/// <summary> Screen size in scene units </summary>
public static class g
{
	public static float hw { get { return Obj.mainCamera.GetWidth() / 2; } }
	public static float hh { get { return Obj.mainCamera.GetHeight() / 2; } }
	public static float h { get { return Obj.mainCamera.GetHeight(); } }
}

public static class CameraExtension
{
	public static float GetWidth(this Camera c) { return c.orthographicSize * 2 * c.aspect; }
	public static float GetHeight(this Camera c) { return c.orthographicSize * 2; }
}
