using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: plays the engine's part for the game on a 480 x 320 screen. Reads one command a line
/// (tap X Y, drag X1 Y1 X2 Y2, key NAME, wait SECONDS), runs the frames, then prints every visible
/// text under a line "--", which stands in for the screen.
/// </summary>
static class Program
{
	const float FRAME = 1f / 30;

	static void Main()
	{
		Screen.width = 480;
		Screen.height = 320;
		Application.LoadLevel("GameScene");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0)
				continue;
			try
			{
				switch (w[0])
				{
				case "tap":
					Touch(TouchPhase.Began, Num(w, 1), Num(w, 2));
					Touch(TouchPhase.Ended, Num(w, 1), Num(w, 2));
					break;
				case "drag":
					Touch(TouchPhase.Began, Num(w, 1), Num(w, 2));
					for (int i = 1; i <= 10; i++)
						Touch(TouchPhase.Moved, Mathf.Lerp(Num(w, 1), Num(w, 3), i / 10f), Mathf.Lerp(Num(w, 2), Num(w, 4), i / 10f));
					Touch(TouchPhase.Ended, Num(w, 3), Num(w, 4));
					break;
				case "key":
					EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
					break;
				case "wait":
					Run(Num(w, 1));
					break;
				default:
					Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, key NAME, wait SECONDS");
					continue;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
			{
				Console.WriteLine("bad command: " + line);
				continue;
			}
			Run(0.2f);
			Console.WriteLine("--");
			foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
				if (t.GetComponent<Renderer>().enabled && !string.IsNullOrEmpty(t.text))
					Console.WriteLine(t.text);
		}
	}

	static float Num(string[] w, int i)
	{
		return float.Parse(w[i], CultureInfo.InvariantCulture);
	}

	static void Touch(TouchPhase phase, float x, float y)
	{
		EngineHost.SetTouches(new Touch { position = new Vector2(x, y), phase = phase });
		EngineHost.Frame(FRAME);
	}

	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += FRAME)
			EngineHost.Frame(FRAME);
	}
}
