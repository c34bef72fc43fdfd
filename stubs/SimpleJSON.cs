// Stand-in for the SimpleJSON library, written from its callers: plain JSON text.
using System.Text.RegularExpressions;
namespace SimpleJSON;

// object, array or string; reading a missing key or index creates it
public class JSONNode
{
	protected bool obj;
	List<string> keys = new();
	List<JSONNode> kids = new();
	string val;
	public IEnumerable<JSONNode> Childs => kids;
	public JSONNode this[string k] { get => kids[At(k)]; set => kids[At(k)] = value; }
	public JSONNode this[int i] { get => kids[At(i)]; set => kids[At(i)] = value; }
	public string Value { get => val ?? ""; set => val = value; }
	double D => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
	public int AsInt { get => (int)D; set => Value = value.ToString(CultureInfo.InvariantCulture); }
	public float AsFloat { get => (float)D; set => Value = value.ToString(CultureInfo.InvariantCulture); }
	static string Q(string s) => "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
	public override string ToString() => val != null ? Q(val) : obj ? "{" + string.Join(",", keys.Select((k, i) => Q(k) + ":" + kids[i])) + "}" : kids.Count > 0 ? "[" + string.Join(",", kids) + "]" : Q("");
	/// <summary>
	/// Writes JSON text here; SimpleJSON's own SaveToFile and LoadFromFile use its binary
	/// serialization, so a file written by one can't be read by the other.
	/// </summary>
	public void SaveToFile(string path) => File.WriteAllText(path, ToString());

	int At(string k)
	{
		obj = true;
		if (!keys.Contains(k))
			Add(k, new());
		return keys.IndexOf(k);
	}

	int At(int i)
	{
		while (kids.Count <= i)
			Add(obj ? "" + kids.Count : null, new());
		return i;
	}

	void Add(string k, JSONNode n)
	{
		keys.Add(k);
		kids.Add(n);
	}

	// throws if missing or unparsable
	public static JSONNode LoadFromFile(string path)
	{
		var t = Regex.Matches(File.ReadAllText(path), @"""(\\.|[^""\\])*""|[{}\[\]:,]|[^\s{}\[\]:,""]+").Select(m => m.Value).ToList();
		int i = 0;
		JSONNode n = Parse(t, ref i);
		return i == t.Count ? n : throw new FormatException(path);
	}

	static JSONNode Parse(List<string> t, ref int i)
	{
		var n = new JSONNode();
		string s = t[i++];
		if (s != "{" && s != "[")
			n.val = "}]:,".Contains(s) ? throw new FormatException(s) : s[0] != '"' ? s : Regex.Replace(s[1..^1], @"\\(.)", "$1");
		else
		{
			n.obj = s == "{";
			while (t[i] != (n.obj ? "}" : "]"))
			{
				if (n.kids.Count > 0 && t[i++] != ",")
					throw new FormatException(",");
				string k = n.obj ? Parse(t, ref i).val : null;
				if (n.obj && t[i++] != ":")
					throw new FormatException(":");
				n.Add(k, Parse(t, ref i));
			}
			i++;
		}
		return n;
	}
}

public class JSONClass : JSONNode
{
	public JSONClass() => obj = true;
}
