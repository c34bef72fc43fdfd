using System;
using System.Collections.Generic;

namespace Pelvato
{
	/// <summary> A button of a fixed size with listeners by event name ("OnRelease" ...) </summary>
	public class CtrlButton : Control
	{
		public float w = 40, h = 16;
		Dictionary<string, Action> listeners = new Dictionary<string, Action>();

		public override float width { get { return w; } }
		public override float height { get { return h; } }

		public void AddListener(string evt, Action cb)
		{
			listeners.TryGetValue(evt, out Action a);
			listeners[evt] = a + cb;
		}
		protected override void Fire(string evt)
		{
			listeners.TryGetValue(evt, out Action a);
			a?.Invoke();
		}
	}
}
