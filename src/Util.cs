using UnityEngine;

public static class Util
{
	/// <summary> True with chance p </summary>
	public static bool Rate(float p) { return Random.Range(0f, 1f) < p; }

	/// <summary> 0xAARRGGBB to a colour </summary>
	public static UnityEngine.Color Color(uint c)
	{
		return new UnityEngine.Color((c >> 16 & 255) / 255f, (c >> 8 & 255) / 255f, (c & 255) / 255f, (c >> 24) / 255f);
	}
}
