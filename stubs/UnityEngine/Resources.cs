// Unity engine stand-in: Resources/ and text prefabs.
using System.Text.RegularExpressions;
namespace UnityEngine;

public static class Resources
{
	internal static List<Component> awake;

	public static T Load<T>(string path) where T : Object => Load(path) as T;

	public static Object Load(string path)
	{
		string f = Path.Combine(AppContext.BaseDirectory, "Resources", path), d = Path.GetDirectoryName(f), n = Path.GetFileName(f);
		string p = Directory.Exists(d) ? Directory.GetFiles(d, n + ".*").FirstOrDefault(x => Path.GetFileNameWithoutExtension(x) == n) : null;
		if (p == null)
			return null;
		byte[] b = File.ReadAllBytes(p);
		// A PNG gives only its size, read big-endian from the IHDR header at bytes 16 and 20;
		// every pixel stays zero, unlike Unity, which loads the image.
		Object o = Path.GetExtension(p).ToLowerInvariant() switch
		{
			".prefab" => new GameObject(n, File.ReadAllLines(p)),
			".png" => new Texture2D(BE(b, 16), BE(b, 20)),
			".ttf" => new Font(),
			_ => new TextAsset { text = File.ReadAllText(p) }
		};
		o.name = n;
		return o;
	}

	static int BE(byte[] b, int i) => b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3];

	// Awake once the whole tree is built
	internal static GameObject Build(string[] lines)
	{
		List<Component> saved = awake, built = awake = new();
		var stack = new List<Transform>();
		try
		{
			foreach (string l in lines)
			{
				int depth = l.Length - l.TrimStart('\t').Length;
				string[] t = Regex.Matches(l, "(\"[^\"]*\"|[^\\s\"])+").Select(m => m.Value.Replace("\"", "")).ToArray();
				if (t.Length == 0 || t[0][0] == '#')
					continue;
				var go = new GameObject(t[0]);
				if (depth > 0)
					go.transform.SetParent(stack[depth - 1], false);
				stack.RemoveRange(depth, stack.Count - depth);
				stack.Add(go.transform);
				foreach (string s in t.Skip(1).OrderBy(s => s.Contains('=')))
					if (s.Contains('='))
						Set(go, s.Remove(s.IndexOf('=')), s.Substring(s.IndexOf('=') + 1));
					else
						go.AddComponent(EngineHost.FindType(s) ?? throw new FormatException("no type " + s));
			}
		}
		finally
		{
			awake = saved;
		}
		foreach (Component c in built.Where(c => c))
			EngineHost.Call(c, "Awake");
		return stack.FirstOrDefault()?.gameObject;
	}

	static void Set(GameObject go, string k, string v)
	{
		Transform tr = go.transform;
		Vector3 p = tr.localPosition, s = tr.localScale;
		float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f);
		switch (k)
		{
			case "x": p.x = f; break;
			case "y": p.y = f; break;
			case "z": p.z = f; break;
			case "sx": s.x = f; break;
			case "sy": s.y = f; break;
			case "tag": go.tag = v; break;
			case "active": go.SetActive(bool.Parse(v)); break;
			default:
				foreach (Component c in go.comps)
					for (Type ty = c.GetType(); ty != null; ty = ty.BaseType)
					{
						MemberInfo m = ty.GetField(k, EngineHost.All) ?? (MemberInfo)ty.GetProperty(k, EngineHost.All);
						if (m is FieldInfo fi)
							fi.SetValue(c, To(v, fi.FieldType));
						else if (m is PropertyInfo pi && pi.CanWrite)
							pi.SetValue(c, To(v, pi.PropertyType));
						else
							continue;
						return;
					}
				throw new FormatException("no member " + k);
		}
		(tr.localPosition, tr.localScale) = (p, s);
	}

	static object To(string v, Type t) => t.IsEnum ? Enum.Parse(t, v) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
}
