/*
 * Base component for the game's objects: wraps the local position in x, y and z, takes size from
 * the renderer bounds, and offers child lookup and per-object tweens. Awake forwards to the
 * virtual OnAwake, where subclasses do their setup. LateUpdate steps the tweens after every Update
 * and drops each one that reports done.
 */
using System.Collections.Generic;
using UnityEngine;
using Pelvato;

/// <summary> Base of every game object script: position, size, anchor, children and tweens </summary>
public class Obj : MonoBehaviour
{
	public static Pelvato.Scene scene;
	public static Camera mainCamera { get { return Camera.main; } }
	public TextAnchor __anchor = TextAnchor.MiddleCenter;
	protected Vector3 _vector3;
	internal List<Tween> tweens = new List<Tween>();

	/// <summary> Instantiates the prefab at Resources/path </summary>
	public static GameObject Load(string path) { return Instantiate(Resources.Load<GameObject>(path)); }
	public static T Load<T>(string path) where T : Component { return Load(path).GetComponent<T>(); }
	public static explicit operator Obj(GameObject go) { return go.GetComponent<Obj>(); }

	public virtual float x
	{
		get { return transform.localPosition.x; }
		// A property's Vector3 can't be changed in place, so the position is copied, one axis set,
		// and written back.
		set { _vector3 = transform.localPosition; _vector3.x = value; transform.localPosition = _vector3; }
	}
	public virtual float y
	{
		get { return transform.localPosition.y; }
		set { _vector3 = transform.localPosition; _vector3.y = value; transform.localPosition = _vector3; }
	}
	public virtual float z
	{
		get { return transform.localPosition.z; }
		set { _vector3 = transform.localPosition; _vector3.z = value; transform.localPosition = _vector3; }
	}
	public virtual float width { get { Renderer r = GetComponent<Renderer>(); return r ? r.bounds.size.x : 0; } }
	public virtual float height { get { Renderer r = GetComponent<Renderer>(); return r ? r.bounds.size.y : 0; } }
	Color _color = Color.white;
	public virtual Color color
	{
		// Without a renderer the colour lives only in _color.
		get { Renderer r = GetComponent<Renderer>(); return r ? r.material.color : _color; }
		set { Renderer r = GetComponent<Renderer>(); _color = value; if (r) r.material.color = value; }
	}
	public virtual TextAnchor anchor { get { return __anchor; } set { __anchor = value; } }

	/// <summary> 0 when the anchor names a, 1 when it names b, else 0.5 </summary>
	float Frac(string a, string b) { string s = anchor.ToString(); return s.Contains(a) ? 0 : s.Contains(b) ? 1 : 0.5f; }
	/// <summary>
	/// With width 40 and MiddleCenter, x 100 gives left 80; with any Left anchor it gives 100.
	/// </summary>
	public float left { get { return x - width * Frac("Left", "Right"); } }
	public float bottom { get { return y - height * Frac("Lower", "Upper"); } }
	/// <summary> Hides the object and everything under it </summary>
	public bool bHide
	{
		get { return !gameObject.activeInHierarchy; }
		set { gameObject.SetActive(!value); }
	}

	public virtual void OnAwake() {}
	protected void Awake() { OnAwake(); }

	public void AddChild(Obj child) { child.transform.parent = transform; }
	public T GetChild<T>() where T : Component { return Walk<T>(transform, null, false); }
	public T GetChild<T>(string name) where T : Component { return Walk<T>(transform, name, false); }
	public T Find<T>(string name) where T : Component { return Walk<T>(transform, name, true); }
	/// <summary>
	/// Searches children in order; with deep, a child's subtree is searched before its later
	/// siblings, and the first match wins.
	/// </summary>
	static T Walk<T>(Transform p, string name, bool deep) where T : Component
	{
		for (int i = 0; i < p.childCount; i++)
		{
			Transform c = p.GetChild(i);
			T t = name == null || c.name == name ? c.GetComponent<T>() : null;
			if (t == null && deep)
				t = Walk<T>(c, name, true);
			if (t != null)
				return t;
		}
		return null;
	}

	public void SetScale(float s) { transform.localScale = new Vector3(s, s, 1); }
	public void SetColor(Color c) { color = c; }
	public void AddTween(Tween t)
	{
		tweens.Add(t);
		// A step with dt 0 shows the tween's starting state at once, before the next LateUpdate.
		t.Step(this, 0);
	}
	/// <summary> Steps the tweens (LateUpdate: subclasses declare their own Update) </summary>
	protected void LateUpdate()
	{
		// Runs backward so RemoveAt leaves the unvisited indices in place; the i < Count check
		// ends the loop if a step shrinks the list.
		for (int i = tweens.Count - 1; i >= 0 && i < tweens.Count; i--)
			if (!tweens[i].Step(this, Time.deltaTime))
				tweens.RemoveAt(i);
	}
}
