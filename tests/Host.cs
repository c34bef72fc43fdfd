using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> Starts the game in a fresh folder and plays the host's part, in scene units (0, 0 = centre) </summary>
static class Host
{
	public const float FRAME = 1f / 30;

	/// <summary> A new folder (for the save and setup files that `files` may write first), then GameScene </summary>
	public static void Start(Action files = null)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Directory.SetCurrentDirectory(dir);
		files?.Invoke();
		Screen.width = 480;
		Screen.height = 320;
		Application.LoadLevel("GameScene");
		Run(0.2f);
	}

	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += FRAME)
			EngineHost.Frame(FRAME);
	}

	public static void Touch(TouchPhase phase, float x, float y)
	{
		EngineHost.SetTouches(new Touch { position = new Vector2(x + 240, y + 160), phase = phase });
		EngineHost.Frame(FRAME);
	}

	public static void Tap(float x, float y)
	{
		Touch(TouchPhase.Began, x, y);
		Touch(TouchPhase.Ended, x, y);
		Run(0.2f);
	}

	public static void Drag(float x1, float y1, float x2, float y2)
	{
		Touch(TouchPhase.Began, x1, y1);
		for (int i = 1; i <= 5; i++)
			Touch(TouchPhase.Moved, x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5);
		Touch(TouchPhase.Ended, x2, y2);
		Run(0.2f);
	}
}
