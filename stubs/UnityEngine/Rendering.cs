// Unity engine stand-in: camera, renderers, assets, ray casts (nothing is drawn).
namespace UnityEngine;

public class Camera : Behaviour
{
	public bool orthographic;
	public float orthographicSize = 5;
	public Rect rect = new(0, 0, 1, 1);
	public float aspect => Screen.width / (float)Screen.height;
	/// <summary>
	/// Falls back to any camera, even a disabled or untagged one, when none is both enabled and
	/// tagged MainCamera; Unity gives null then.
	/// </summary>
	public static Camera main => FindObjectsOfType<Camera>().OrderBy(c => !c.enabled || c.tag != "MainCamera").FirstOrDefault();
}

public class Renderer : Component
{
	public bool enabled = true;
	public Material sharedMaterial;
	bool own;

	// its own copy of sharedMaterial
	public Material material
	{
		get
		{
			if (!own && sharedMaterial != null)
				(sharedMaterial, own) = (new Material(sharedMaterial), true);
			return sharedMaterial;
		}
		set => (sharedMaterial, own) = (value, false);
	}

	// TextMesh: longest line, line count, times characterSize
	public Bounds bounds
	{
		get
		{
			var t = GetComponent<TextMesh>();
			string[] l = t?.text?.Split('\n') ?? new string[0];
			return new Bounds { center = transform.position, size = new Vector3(l.Max(s => (int?)s.Length) ?? 0, l.Length) * (t?.characterSize ?? 0) };
		}
	}
}

public class MeshRenderer : Renderer
{
}

public class Material : Object
{
	public Color color;
	public Texture mainTexture;
	public Material(Material source = null) => (name, color, mainTexture) = (source?.name, source?.color ?? Color.white, source?.mainTexture);
}

public class Texture : Object
{
	public int width, height;
}

public class Texture2D : Texture
{
	internal Color[] px;
	public Texture2D(int width, int height) => (this.width, this.height, px) = (width, height, new Color[width * height]);
	public void SetPixel(int x, int y, Color c) => px[y * width + x] = c;
	public Color GetPixel(int x, int y) => px[y * width + x];

	public void Apply()
	{
	}
}

public class Font : Object
{
	public Material material = new();
}

public class TextAsset : Object
{
	public string text;
}

public class TextMesh : Component
{
	public string text = "";
	public Font font;
	public int fontSize;
	public float characterSize = 1, tabSize = 4, lineSpacing = 1, offsetZ;
	public Color color = Color.white;
	public TextAnchor anchor;
	public TextAlignment alignment;
	public FontStyle fontStyle;
	public bool richText = true;
}

public class Collider : Component
{
	public bool enabled = true;
}

public class BoxCollider : Collider
{
	public Vector3 size = Vector3.one;
}

public struct RaycastHit
{
	public Collider collider;
	public float distance;
	public Vector3 point;
	public Transform transform => collider?.transform;
}

public static class Physics
{
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
	{
		hit = RaycastAll(origin, direction, maxDistance).FirstOrDefault();
		return hit.collider != null;
	}

	// nearest first; not from inside a box
	public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
	{
		var r = new List<RaycastHit>();
		Vector3 d = direction.normalized;
		foreach (BoxCollider c in Object.FindObjectsOfType<BoxCollider>())
		{
			float lo = float.NegativeInfinity, hi = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				// Each box is taken as axis-aligned at its own size, ignoring the rotation and
				// scale of its transform, which Unity applies.
				float e = Mathf.Abs(c.size[i]) / 2, o = c.transform.position[i] - origin[i], a = (o - e) / d[i], b = (o + e) / d[i];
				lo = Mathf.Max(lo, Mathf.Min(a, b));
				hi = Mathf.Min(hi, Mathf.Max(a, b));
			}
			if (c.enabled && lo >= 0 && lo <= hi)
				r.Add(new RaycastHit { collider = c, distance = lo, point = origin + d * lo });
		}
		// Hits are sorted nearest first here; Unity's RaycastAll returns them in no set order.
		return r.OrderBy(h => h.distance).ToArray();
	}
}
