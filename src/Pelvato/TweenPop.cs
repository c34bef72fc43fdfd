using UnityEngine;

namespace Pelvato
{
	/// <summary> Grows the scale from 0 to 1 over the given seconds </summary>
	public class TweenPop : Tween
	{
		float seconds, t;

		public TweenPop(float _seconds) { seconds = Mathf.Max(_seconds, 0.0001f); }

		public override bool Step(Obj o, float dt)
		{
			t += dt;
			float s = Mathf.Min(1, t / seconds);
			o.SetScale(s);
			return s < 1;
		}
	}
}
