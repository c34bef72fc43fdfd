using UnityEngine;

namespace Pelvato
{
	/// <summary> One touch in scene units </summary>
	public class InputEvent
	{
		public enum InputType { PRESS, RELEASE, DRAG }
		public InputType type;
		public float x, y, dx, dy;
		/// <summary> False once the touch has moved more than 5 units from where it began </summary>
		public bool bClickable = true;
		Vector2 start;

		public Vector2 position { get { return new Vector2(x, y); } }

		public void SetPos(Vector2 p, bool first)
		{
			if (first)
			{
				start = p;
				bClickable = true;
				dx = dy = 0;
			}
			else
			{
				dx = p.x - x;
				dy = p.y - y;
				if (Vector2.Distance(p, start) > 5)
					bClickable = false;
			}
			x = p.x;
			y = p.y;
		}
	}
}
