using UnityEngine;

namespace Pelvato
{
	/// <summary> An animation stepped each frame by Obj.LateUpdate </summary>
	public abstract class Tween
	{
		/// <summary> Advances by dt; false when done </summary>
		public abstract bool Step(Obj o, float dt);
	}

	public static class TweenExtension
	{
		/// <summary> Stops the tweens of every Obj on the object </summary>
		public static void KillTween(this GameObject go)
		{
			foreach (Obj o in go.GetComponents<Obj>())
				o.tweens.Clear();
		}
	}
}
