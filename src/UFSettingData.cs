using UnityEngine;

/// <summary> Framework defaults: the font and its size </summary>
public class UFSettingData
{
	static UFSettingData _a;
	public static UFSettingData a { get { return _a ?? (_a = new UFSettingData()); } }

	public Font font = Resources.Load<Font>("Fonts/font");
	public float fontSize = 12;
}
