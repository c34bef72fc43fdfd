// Unity engine stand-in: objects, components, Transform.
global using System;
global using System.Collections.Generic;
global using System.Globalization;
global using System.IO;
global using System.Linq;
global using System.Reflection;
#pragma warning disable CS0660, CS0661
namespace UnityEngine;

public class Object
{
	internal bool dead;
	public virtual string name { get; set; }
	public static implicit operator bool(Object o) => (object)o != null && !o.dead;
	public static bool operator ==(Object a, Object b) => !a && !b || ReferenceEquals(a, b);
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static T Instantiate<T>(T o) where T : Object => (T)Instantiate((Object)o);
	public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
	public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps.Prepend<Object>(g).OfType<T>()).ToArray();

	// at frame end
	public static void Destroy(Object o)
	{
		if (o && !EngineHost.doomed.Contains(o))
			EngineHost.doomed.Add(o);
	}

	public static void DestroyImmediate(Object o)
	{
		if (o is GameObject g)
			g.Kill();
		else if (o is Component c && c)
		{
			EngineHost.Call(c, "OnDestroy");
			c.gameObject.comps.Remove(c);
		}
		if (o)
			o.dead = true;
	}

	public static Object Instantiate(Object o)
	{
		// Only GameObjects loaded from a prefab file and Texture2D can be copied; anything else
		// throws, unlike Unity, which clones any object, including a GameObject already in the
		// scene.
		if (o is GameObject g && g.prefab != null)
			return Resources.Build(g.prefab);
		if (o is Texture2D t)
			return new Texture2D(t.width, t.height) { px = (Color[])t.px.Clone(), name = t.name };
		throw new NotSupportedException();
	}
}

public class GameObject : Object
{
	internal static List<GameObject> all = new();
	internal List<Component> comps = new();
	internal string[] prefab;
	public string tag = "Untagged";
	public bool activeSelf { get; private set; } = true;
	public Transform transform { get; }
	public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
	public void SetActive(bool v) => activeSelf = v;
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
	public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => !includeInactive && !activeInHierarchy ? new T[0] : comps.OfType<T>().Concat(transform.kids.SelectMany(k => k.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
	/// <summary>
	/// Matches the whole name only; Unity's Find also treats a name containing '/' as a path down
	/// the hierarchy.
	/// </summary>
	public static GameObject Find(string n) => all.FirstOrDefault(g => g.name == n && g.activeInHierarchy);
	/// <summary>
	/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws for
	/// an undefined tag.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string t) => all.Where(g => g.tag == t && g.activeInHierarchy).ToArray();

	public GameObject(string name = "New Game Object") : this(name, null) => all.Add(this);

	internal GameObject(string n, string[] p)
	{
		name = n;
		prefab = p;
		comps.Add(transform = new Transform { gameObject = this });
	}

	public Component AddComponent(Type t)
	{
		var c = (Component)Activator.CreateInstance(t, true);
		c.gameObject = this;
		comps.Add(c);
		if (c is TextMesh && GetComponent<MeshRenderer>() == null)
			AddComponent<MeshRenderer>().material = new();
		// Awake runs here even if the object is inactive, unlike Unity, which holds it back until
		// the object becomes active.
		if (Resources.awake != null)
			Resources.awake.Add(c);
		else
			EngineHost.Call(c, "Awake");
		return c;
	}

	internal void Kill()
	{
		if (!all.Remove(this))
			return;
		foreach (Component c in comps.ToList())
			EngineHost.Call(c, "OnDestroy");
		foreach (Transform k in transform.kids.ToList())
			k.gameObject.Kill();
		transform.SetParent(null, false);
		comps.ForEach(c => c.dead = true);
		dead = true;
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public string tag { get => gameObject.tag; set => gameObject.tag = value; }
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool started;
	public void Invoke(string methodName, float seconds) => EngineHost.invokes.Add((this, methodName, Time.time + seconds));
	public void CancelInvoke() => EngineHost.invokes.RemoveAll(i => i.b == this);
}

public class Transform : Component
{
	Transform p;
	internal List<Transform> kids = new();
	public Vector3 localPosition, localScale = Vector3.one;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 lossyScale => p == null ? localScale : Vector3.Scale(p.lossyScale, localScale);
	public Vector3 forward => rotation * Vector3.forward;
	public Vector3 up => rotation * Vector3.up;
	public Vector3 right => rotation * Vector3.right;
	public Transform parent { get => p; set => SetParent(value, true); }
	public int childCount => kids.Count;
	public Transform GetChild(int i) => kids[i];
	static float R(float a) => a == 0 ? 0 : 1 / a;

	public Vector3 position
	{
		get => p == null ? localPosition : p.position + p.rotation * Vector3.Scale(p.lossyScale, localPosition);
		set
		{
			Vector3 s = p?.lossyScale ?? Vector3.one;
			localPosition = p == null ? value : Vector3.Scale(Quaternion.Inverse(p.rotation) * (value - p.position), new(R(s.x), R(s.y), R(s.z)));
		}
	}

	public Quaternion rotation
	{
		get => p == null ? localRotation : p.rotation * localRotation;
		set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
	}

	internal void SetParent(Transform t, bool keep)
	{
		Vector3 wp = position;
		Quaternion wr = rotation;
		p?.kids.Remove(this);
		p = t;
		t?.kids.Add(this);
		if (keep)
			(position, rotation) = (wp, wr);
	}
}
