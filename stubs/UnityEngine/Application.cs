// Unity engine stand-in: application, time, input, phone; EngineHost (host only) runs frames.
namespace UnityEngine;

public static class Application
{
	public static int targetFrameRate;

	/// <summary>
	/// Only English, Korean and Japanese are told apart; any other UI culture gives Unknown
	/// (IndexOf gives -1, plus 4 is 3, mod 4 is 3), unlike Unity, which names many more languages.
	/// </summary>
	public static SystemLanguage systemLanguage => (SystemLanguage)((Array.IndexOf(new[] { "en", "ko", "ja" }, CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) + 4) % 4);

	public static void LoadLevel(string name)
	{
		// Where Unity loads the scene asset of that name, this destroys every object at once and
		// then creates one object carrying the component whose class name equals the level name.
		while (GameObject.all.Count > 0)
			Object.DestroyImmediate(GameObject.all[0]);
		new GameObject(name).AddComponent(EngineHost.FindType(name));
	}
}

public static class Time
{
	public static float deltaTime, smoothDeltaTime, time;
}

public static class Screen
{
	public static int width = 480, height = 320;
}

public static class Input
{
	public static Touch[] touches = new Touch[0];
}

// current: only during OnGUI
public class Event
{
	public static Event current { get; internal set; }
	public EventType type;
	public KeyCode keyCode;
}

public static class AndroidJNI
{
	/// <summary>
	/// Does nothing and returns 0, where Unity attaches the calling thread to the Java VM.
	/// </summary>
	public static int AttachCurrentThread() => 0;
}

public class AndroidJavaClass
{
	public AndroidJavaClass(string name)
	{
	}

	public void CallStatic(string method, params object[] args)
	{
		// Only a "toast" call has an effect here, printing its first argument to the console;
		// Unity calls the named static Java method with the arguments.
		if (method == "toast")
			Console.WriteLine("toast: " + args[0]);
	}
}

public static class EngineHost
{
	internal const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	internal static List<(MonoBehaviour b, string m, float t)> invokes = new();
	internal static List<Object> doomed = new();
	static List<KeyCode> keys = new();
	static Touch[] touches = new Touch[0];
	static Dictionary<(Type, string), MethodInfo> methods = new();
	static Dictionary<string, Type> types = new();

	public static void SetTouches(params Touch[] t) => touches = t;

	public static void PressKey(KeyCode k) => keys.Add(k);

	// Start, Update, Invokes, LateUpdate, OnGUI per key, destroys
	public static void Frame(float seconds)
	{
		Time.deltaTime = Time.smoothDeltaTime = seconds;
		Time.time += seconds;
		(Input.touches, touches) = (touches, new Touch[0]);
		List<KeyCode> k = keys;
		keys = new();
		List<MonoBehaviour> all = Live();
		foreach (MonoBehaviour b in all.Where(b => !b.started && On(b)))
		{
			b.started = true;
			Call(b, "Start");
		}
		Run(all, "Update");
		var due = invokes.Where(i => i.t <= Time.time).OrderBy(i => i.t).ToList();
		invokes.RemoveAll(due.Contains);
		foreach (var i in due.Where(i => i.b))
			Call(i.b, i.m);
		Run(all, "LateUpdate");
		foreach (KeyCode key in k)
		{
			Event.current = new Event { type = EventType.KeyDown, keyCode = key };
			Run(Live(), "OnGUI");
		}
		Event.current = null;
		for (; doomed.Count > 0; doomed.RemoveAt(0))
			Object.DestroyImmediate(doomed[0]);
		Input.touches = new Touch[0];
	}

	static List<MonoBehaviour> Live() => GameObject.all.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();

	static bool On(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

	static void Run(List<MonoBehaviour> all, string m)
	{
		foreach (MonoBehaviour b in all.Where(b => b.started && On(b)))
			Call(b, m);
	}

	// most derived, any access, no parameters
	internal static void Call(object o, string m)
	{
		Type t = o.GetType();
		if (!methods.TryGetValue((t, m), out MethodInfo mi))
			for (Type x = t; x != null && mi == null; x = x.BaseType)
				methods[(t, m)] = mi = x.GetMethod(m, All, null, Type.EmptyTypes, null);
		mi?.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	// by simple name; else loads dlls beside the host
	internal static Type FindType(string n)
	{
		if (!types.TryGetValue(n, out Type t) && (t = Search(n)) == null)
		{
			foreach (AssemblyName a in Assembly.GetEntryAssembly()?.GetReferencedAssemblies() ?? new AssemblyName[0])
				Try(() => Assembly.Load(a));
			foreach (string f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
				Try(() => Assembly.LoadFrom(f));
			t = Search(n);
		}
		return t == null ? null : types[n] = t;
	}

	static Type Search(string n) => AppDomain.CurrentDomain.GetAssemblies().Where(a => a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "Stubs"))
		.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == n && !t.IsAbstract && typeof(Component).IsAssignableFrom(t));

	static void Try(Action a)
	{
		try
		{
			a();
		}
		catch
		{
		}
	}
}
