using UnityEngine;

namespace FantasyWarrior
{
	/// <summary> One gauge segment: its x scale shows the value </summary>
	public class Gauge : Obj
	{
		public void SetValue(float v)
		{
			_vector3 = transform.localScale;
			_vector3.x = Mathf.Clamp01(v);
			transform.localScale = _vector3;
		}
	}
}
