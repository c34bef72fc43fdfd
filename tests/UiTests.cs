/*
 * Exercises the UI layer of a running game: the level-up dialog and its confirm popup, touch and
 * key routing by depth, scene switching and toasts, text outline and wrapping, multi-part gauges,
 * language choice in Res, and the Timer class. Most tests go through Host; two-finger touches and
 * key presses call EngineHost directly, in screen pixels.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Threading;
using FantasyWarrior;
using Pelvato;
using SimpleJSON;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UiTests
{
	/// <summary>
	/// Records each key it is offered and returns false, so it never consumes one. Set at z 60, it
	/// shows whether an open Levelup holds keys back.
	/// </summary>
	class KeyProbe : Control
	{
		public string keys = "";
		public override bool OnKeyPress(KeyCode k)
		{
			keys += k;
			return false;
		}
	}

	static string Label(Obj o)
	{
		return o.GetChild<Text>("Text").text;
	}

	/// <summary>
	/// Two fingers in screen pixels, 100 apart across and 20 apart vertically, each moved d further
	/// out, so the gap grows by 2d. For example, d = 10 widens it by 20, which reads back as dx
	/// -20.
	/// </summary>
	static void Two(TouchPhase ph, float d)
	{
		EngineHost.SetTouches(new Touch { position = new Vector2(190 - d, 160), phase = ph }, new Touch { position = new Vector2(290 + d, 180), phase = ph, fingerId = 1 });
		EngineHost.Frame(Host.FRAME);
	}

	/// <summary>
	/// The third button at (0, -35) asks about vitality and (-40, -20) confirms. This closes the
	/// dialog, and the save and setup files are then read back from the test's folder.
	/// </summary>
	[Fact]
	public void LevelupRaisesTheChoiceAndSaves()
	{
		Host.Start();
		Player p = Player.a;
		int max = Player.GetGameSetup("maxlevel").AsInt;
		p.equipped[0].prefix = 4;
		p.AddXP(2);
		Host.Run(0.6f);
		Levelup lv = Object.FindObjectOfType<Levelup>();
		Assert.Equal(new[] { "Strength", "Agility", "Vitality" }, new[] { 0, 1, 2 }.Select(i => Label(lv.GetChild<CtrlButton>("btn" + i))));
		Host.Tap(0, -35);
		Assert.Equal("Raise vitality by 1?", Label(Object.FindObjectOfType<SimplePopup>()));
		Host.Tap(-40, -20);
		Assert.Null(Object.FindObjectOfType<Levelup>());
		Assert.Equal(new[] { 5, 3, 2, 1, 2 }, new[] { p.vitality, p.strength, p.level, p.xp, p.maxxp });
		Assert.Equal(new[] { 7f, 7f, 4f, 4f }, new[] { p.hp, p.maxhp, p.mp, p.maxmp });
		Assert.Equal(11, PlayerUI.a.GetComponentsInChildren<Gauge>().Length);
		JSONNode save = JSONNode.LoadFromFile("savegame");
		Assert.Equal(new[] { 2, 2, 4 }, new[] { JSONNode.LoadFromFile("setup")["maxlevel"].AsInt, save["level"].AsInt, save["vitality"].AsInt });
		Player.SetGameSetup("maxlevel", max);
	}

	/// <summary>
	/// Escape does not reach the probe while Levelup is open. Tapping (40, -20) cancels the
	/// strength popup and keeps every stat and the dialog; once the dialog is destroyed, Escape
	/// gets through.
	/// </summary>
	[Fact]
	public void LevelupCancelKeepsAllAndHoldsKeys()
	{
		Host.Start();
		var probe = new GameObject("k").AddComponent<KeyProbe>();
		probe.z = 60;
		Player.a.AddXP(1);
		Host.Run(0.6f);
		EngineHost.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal("", probe.keys);
		Host.Tap(0, 15);
		Assert.Equal("Raise strength by 1?", Label(Object.FindObjectOfType<SimplePopup>()));
		Host.Tap(40, -20);
		Levelup lv = Object.FindObjectOfType<Levelup>();
		Assert.Equal(new[] { 3, 1, 1, 1 }, new[] { Player.a.strength, Player.a.level, Player.a.xp, Player.a.maxxp });
		Object.DestroyImmediate(lv.gameObject);
		EngineHost.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal("Escape", probe.keys);
	}

	/// <summary>
	/// A press sets bOver and the release toggles the equipment view without touching the world.
	/// With EnableTrans, the tap also clears the player's target, and an open popup blocks the Bag
	/// button.
	/// </summary>
	[Fact]
	public void SceneSendsTouchesByDepth()
	{
		Host.Start();
		CtrlButton bag = PlayerUI.a.GetChild<CtrlButton>("Bag");
		int drags = 0;
		bag.AddListener("OnDrag", delegate { drags++; });
		bool shown = ItemManager.a.bShowEquip;
		Player.a.target = Object.FindObjectOfType<Monster>();
		Host.Touch(TouchPhase.Began, 212, -146);
		Assert.True(bag.bOver);
		Host.Touch(TouchPhase.Ended, 212, -146);
		Assert.False(bag.bOver);
		Assert.Equal(!shown, ItemManager.a.bShowEquip);
		Assert.NotNull(Player.a.target);
		bag.EnableTrans = true;
		Host.Tap(212, -146);
		Assert.Equal(shown, ItemManager.a.bShowEquip);
		Assert.Null(Player.a.target);
		Host.Drag(195, -146, 235, -146);
		Assert.True(drags > 0 && !bag.bOver);
		SimplePopup.Make("x", 1, null, null);
		Host.Run(0.1f);
		Host.Tap(212, -146);
		Assert.Equal(shown, ItemManager.a.bShowEquip);
		Two(TouchPhase.Began, 0);
		Assert.Equal(10, Scene.a.zoomEvent.y + Math.Abs(Scene.a.zoomEvent.x), 3);
		Two(TouchPhase.Moved, 10);
		Assert.Equal(-20, Scene.a.zoomEvent.dx, 3);
		Two(TouchPhase.Ended, 10);
		Assert.Null(Scene.a.zoomEvent);
	}

	/// <summary>
	/// After one frame the old Scene is destroyed and a new GameScene is current; toast prints its
	/// text to the console after "toast: ".
	/// </summary>
	[Fact]
	public void NextSceneAndToast()
	{
		Host.Start();
		Scene old = Scene.a;
		Scene.NextScene("GameScene");
		EngineHost.Frame(Host.FRAME);
		Assert.False(old);
		Assert.IsType<GameScene>(Scene.a);
		var o = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		Scene.a.toast("hi");
		Console.SetOut(o);
		Assert.Equal("toast: hi", w.ToString().Trim());
	}

	[Fact]
	public void TextOutlineWrapAndSize()
	{
		Host.Start();
		Text t = Text.Make("");
		float c = 120f / 28;
		Assert.Equal(new[] { 28, c }, new[] { t.component.fontSize, t.component.characterSize });
		t.SetOutline(2);
		t.text = "ab cd ef";
		for (int i = 0; i < 4; i++)
		{
			Transform o = t.transform.GetChild(i);
			Assert.Equal(new Vector3(new[] { -2, 0, 2, 0 }[i], new[] { 0, -2, 0, 2 }[i], 0), o.localPosition);
			Assert.Equal("ab cd ef", o.GetComponent<TextMesh>().text);
		}
		t.SetOutline(0);
		foreach (string s in new[] { "ab cd efg", "ab cd ef" })
		{
			t.text = s;
			t.SplitString(4.5f * c);
			// Worked case: at 4.5 * c, "ab cd efg" becomes "ab\ncd\nefg", one word per line, since
			// "ab cd" is five characters.
			Assert.Equal(s.Substring(0, 5).Replace(' ', '\n') + "\n" + s.Substring(6), t.text);
		}
		int lang = Res.lang;
		Res.lang = 2;
		t.text = "abcdefg";
		t.SplitString(3.5f * c);
		Res.lang = lang;
		Assert.Equal("abc\ndef\ng", t.text);
		// a word wider than the line, with a space only on the line before
		t.text = "a b cdefgh";
		t.SplitString(3.5f * c);
		Assert.Equal("a b\ncde\nfgh", t.text);
	}

	/// <summary>
	/// A value of 4.5 makes five gauges spanning 36 units. After it drops to 2, the third is
	/// partway at 0.1 s; a second later the first two are full and the third and fifth are empty.
	/// </summary>
	[Fact]
	public void MultiGaugeEasesToItsValue()
	{
		Host.Start();
		float v = 4.5f;
		MultiGauge m = MultiGauge.Make("Prefabs/UI/hpgauge", v, () => v);
		Gauge[] g = m.GetComponentsInChildren<Gauge>();
		Assert.Equal(5, g.Length);
		Assert.Equal(36, g[4].x - g[0].x);
		v = 2;
		Host.Run(0.1f);
		Assert.InRange(g[2].transform.localScale.x, 0.1f, 0.9f);
		Host.Run(1);
		Assert.Equal(new[] { 1f, 1f, 0f, 0f }, new[] { g[0], g[1], g[2], g[4] }.Select(x => x.transform.localScale.x));
	}

	// Res's static constructor, run again
	static void ResInit()
	{
		var d = new DynamicMethod("r", null, null, typeof(Res), true);
		var il = d.GetILGenerator();
		il.Emit(OpCodes.Call, typeof(Res).TypeInitializer);
		il.Emit(OpCodes.Ret);
		d.Invoke(null, null);
	}

	[Fact]
	public void ResTakesTheLanguageAndSwitches()
	{
		Host.Start();
		int lang = Res.lang;
		CultureInfo ui = CultureInfo.CurrentUICulture;
		for (int i = 0; i < 3; i++)
		{
			// With setup lang 0 the UI culture decides: fr, ko and ja give 0, 1 and 2.
			Player.SetGameSetup("lang", 0);
			CultureInfo.CurrentUICulture = new CultureInfo(new[] { "fr", "ko", "ja" }[i]);
			ResInit();
			Assert.Equal(i, Res.lang);
		}
		CultureInfo.CurrentUICulture = ui;
		// The setup value is one above Res.lang: 2 in the file gives 1, and setting Res.lang to 2
		// writes 3.
		Player.SetGameSetup("lang", 2);
		ResInit();
		Assert.Equal(1, Res.lang);
		Res.lang = 2;
		Assert.Equal(3, JSONNode.LoadFromFile("setup")["lang"].AsInt);
		Assert.Equal("ボーナスを選んでください", Res.GetString("lvup"));
		Assert.Equal(Res.GetString("lvup"), Res.GetString(13));
		Res.lang = lang;
		Assert.Equal("Choose your bonus", Res.GetString(13));
	}

	/// <summary>
	/// Pausing freezes getInterval through a 120 ms sleep, setDelay keeps the frame count, and
	/// getFrameLoop(1, 4, 50, t) bounces 1, 2, 3, 4, 3, 2, 1 over frames 0 to 6.
	/// </summary>
	[Fact]
	public void TimerPeriodsPauseAndMirror()
	{
		Assert.Equal(new[] { 1, 1000 }, new[] { new Timer(0).getDelay(), new Timer(0f).getDelay() });
		Timer t = new Timer(100);
		t.setFrame(3);
		Assert.Equal(3, t.getFrame());
		Assert.True(t.isNextFrame() && !t.isNextFrame());
		t.pause();
		int h = t.getInterval();
		Thread.Sleep(120);
		Assert.Equal(h, t.getInterval());
		t.resume();
		Assert.InRange(t.getInterval(), h, h + 50);
		t.setDelay(50);
		Assert.Equal(3, t.getFrame());
		for (int k = 0; k < 7; k++)
		{
			t.setFrame(k);
			Assert.Equal(new[] { 1, 2, 3, 4, 3, 2, 1 }[k], Timer.getFrameLoop(1, 4, 50, t));
		}
		// ten minutes in, a delay of seconds
		t = new Timer(1000);
		// Frame 600 at 1000 ms is 600 s, and that count must survive the switch to a 4000 ms
		// delay.
		t.setFrame(600);
		t.setDelay(4000);
		Assert.Equal(600, t.getFrame());
	}
}
