/*
 * Hooks a control into its scene's input. Start registers it with the scene, if any, before
 * OnStart runs, and OnDestroy unregisters it. The underscore methods each call the overridable
 * hook first and then Fire with the event's name, and inputevent reads the scene's current event.
 */
using UnityEngine;

namespace Pelvato
{
	/// <summary> An Obj that takes input from the Scene </summary>
	public class Control : Obj
	{
		public static GameObject eventObject;
		public bool bOver, EnableTrans, bLock;
		public InputEvent inputevent { get { return scene.currentEvent; } }

		protected void Start()
		{
			if (scene)
				scene.AddCtrl(this);
			OnStart();
		}
		protected void OnDestroy()
		{
			if (scene)
				scene.RemoveCtrl(this);
		}

		public virtual void OnStart() {}
		public virtual void OnPress() {}
		public virtual void OnRelease() {}
		public virtual void OnDrag() {}
		public virtual void OnOver() {}
		public virtual void OnOut() {}
		public virtual bool OnKeyPress(KeyCode keycode) { return false; }
		/// <summary> Shown and inside its rectangle </summary>
		public virtual bool IsBound(float _x, float _y)
		{
			// Hidden controls never match. The edges are inclusive: with left 10 and width 40, x
			// from 10 to 50 matches.
			return !bHide && _x >= left && _x <= left + width && _y >= bottom && _y <= bottom + height;
		}

		/// <summary>
		/// Press, drag and over set bOver, out clears it, and release leaves it unchanged.
		/// </summary>
		public void _OnPress() { bOver = true; OnPress(); Fire("OnPress"); }
		public void _OnRelease() { OnRelease(); Fire("OnRelease"); }
		public void _OnDrag() { bOver = true; OnDrag(); Fire("OnDrag"); }
		public void _OnOver() { bOver = true; OnOver(); Fire("OnOver"); }
		public void _OnOut() { bOver = false; OnOut(); Fire("OnOut"); }
		/// <summary> Calls the listeners of that event </summary>
		protected virtual void Fire(string evt) {}
	}
}
