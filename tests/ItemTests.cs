/*
 * Drives the item system through simulated touches on a fresh game: the starting kit and its save
 * round trip, the info panel and bag buttons, the stage cap on item types, and drags between bag,
 * equipment, quickbar, craft box and shop. Each test calls Host.Start for its own folder and
 * scene, then reads the result from the ItemManager, Inventory and Player singletons. The helpers
 * flatten ids, positions, label texts and damage into arrays, so one Assert.Equal checks a whole
 * state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	static ItemManager M { get { return ItemManager.a; } }

	static int[] Ids()
	{
		return Inventory.a.list.Select(s => s.item.id).ToArray();
	}

	static float[] Pos(Component c)
	{
		return new[] { c.transform.position.x, c.transform.position.y };
	}

	/// <summary>
	/// Empty labels stay as empty fields between the bars, so blank slots show up as "||".
	/// </summary>
	static string Texts(Component c)
	{
		return string.Join("|", c.GetComponentsInChildren<TextMesh>().Select(t => t.text));
	}

	static float[] Dam()
	{
		return new[] { Player.a.mindam, Player.a.maxdam, Player.a.attackSpeed };
	}

	[Fact]
	public void NoOrBadSaveGivesTheKitAndASaveRestoresTheItems()
	{
		// A null entry writes no save and the other is cut-off JSON; both must leave the same
		// starting kit.
		foreach (string save in new[] { null, "{\"item\":[" })
		{
			Host.Start(() => { if (save != null) File.WriteAllText("savegame", save); });
			Assert.Equal(new[] { 0, 0, 0, 0, 0, 17, 2, 2, 4 }, Ids());
			Assert.Equal("|E|Dagger|2||Red Potion||||", Texts(M.quickbar));
			Assert.Equal(1, M.equipment.equip[1].item.id);
			Assert.Equal(new[] { 1f, 3f, 1 / 1.3f }, Dam());
		}
		M.quickbar.quickSlot[3].item = Spell.Make(15);
		Inventory.a.list[5].x = -100;
		Inventory.a.list[5].y = -40;
		Player.SaveGameData();
		// The full path is taken here because the next Host.Start moves the current directory to a
		// new folder.
		string json = M.GetJSON().ToString(), file = Path.GetFullPath("savegame");
		Host.Start(() => File.Copy(file, "savegame"));
		Assert.Equal(json, M.GetJSON().ToString());
		Assert.Equal(new[] { -100f, -40f }, Pos(Inventory.a.list[5]));
		Assert.IsType<Spell>(M.quickbar.quickSlot[3].item);
		Assert.Equal(1, M.equipment.equip[1].item.id);
	}

	/// <summary>
	/// The point (212, -146) is the Bag button. Pressing a slot shows its info and Use, and
	/// releasing hides them and shows Sort. The slot at (-40, 90) shows Learn only while it is
	/// held.
	/// </summary>
	[Fact]
	public void PressShowsInfoAndUseOrLearnReleaseHidesThem()
	{
		Host.Start();
		Host.Tap(212, -146);
		Assert.True(M.bShowEquip && M.equipment.bShow);
		Inventory.a.AddItem(3, 0, 0);
		Host.Touch(TouchPhase.Began, -120, 90);
		Assert.Equal("Sword||Lv 1|Dam 2-5 normal|Wt 3", Texts(M.itemInfo));
		Assert.Equal(new[] { false, true, true }, new[] { Inventory.a.btnUse.bHide, Inventory.a.btnSort.bHide, Inventory.a.learnBtn.bHide });
		Host.Touch(TouchPhase.Ended, -120, 90);
		Assert.Equal(new[] { true, true, false }, new[] { M.itemInfo.bHide, Inventory.a.btnUse.bHide, Inventory.a.btnSort.bHide });
		Host.Touch(TouchPhase.Began, -40, 90);
		Assert.False(Inventory.a.learnBtn.bHide);
		Host.Touch(TouchPhase.Ended, -40, 90);
		Assert.True(Inventory.a.learnBtn.bHide);

		// moved within the box, then Sort puts it back
		Host.Drag(-60, 90, -150, 0);
		Assert.Equal(new[] { -150f, 0f }, Pos(Inventory.a.list[8]));
		Host.Tap(-210, -122);
		Assert.Equal(new[] { -60f, 90f }, Pos(Inventory.a.list[8]));
		Host.Tap(212, -146);
		Assert.False(M.bShowEquip || M.equipment.bShow);
	}

	[Fact]
	public void HasItemTypeUsesTheStageCap()
	{
		Host.Start();
		Assert.True(M.HasItemType(1));
		Inventory.a.RemoveSlot(Inventory.a.list[5]);
		Assert.False(M.HasItemType(1));
		Inventory.a.AddItem(1, 3, 0);
		M.equipment.equip[2].item = Item.Make(4, 1, 0, false);
		// {stage, type, expected}: the cap is min((n + 1) / 2, n - 1), items Lv 3 and Lv 2
		foreach (int[] c in new[] { new[] { 4, 1, 1 }, new[] { 5, 1, 0 }, new[] { 2, 4, 1 }, new[] { 3, 4, 0 } })
		{
			// Worked cases: stage 4 gives min(2, 3) = 2, under the Lv 3 item, and is true; stage 5
			// gives 3 and is false. Stages 2 and 3 give caps 1 and 2 against the Lv 2 item.
			Stage.a.stageNum = c[0];
			Assert.Equal(c[2] == 1, M.HasItemType(c[1]));
		}
	}

	/// <summary>
	/// A drop on equipment at (100, 80) swaps, and the old weapon returns to the dragged slot's
	/// place. Drops on the quickbar and the craft box copy, so the bag keeps nine slots. A too-high
	/// item brings up the popup instead.
	/// </summary>
	[Fact]
	public void DraggingEquipsCopiesSellsAndRefusesTooHighItems()
	{
		Host.Start();
		Host.Tap(212, -146);
		Host.Drag(-120, 90, 100, 80);
		Assert.Equal(17, M.equipment.equip[1].item.id);
		Assert.Equal(1, Inventory.a.list[5].item.id);
		Assert.Equal(new[] { -120f, 90f }, Pos(Inventory.a.list[5]));
		Assert.Equal(new[] { 2f, 5f, 1 / 1.1f }, Dam());
		Assert.EndsWith("DMG 2-5 normal", M.equipment.info.text);
		Assert.Equal("1||Dagger|2||Red Potion||||", Texts(M.quickbar));

		Host.Drag(-120, 90, 12, -145);
		CraftBox.bShow = true;
		Host.Drag(-100, 90, 190, 80);
		Assert.Equal(1, M.quickbar.quickSlot[2].item.id);
		Assert.Equal(2, GameObject.Find("C0").GetComponent<CraftSlot>().item.id);
		Assert.Equal(9, Inventory.a.list.Count);

		Inventory.a.AddItem(1, 3, 0);
		foreach (float x in new[] { 100, 36 })
		{
			Host.Drag(-40, 90, x, x > 50 ? 80 : -145);
			Assert.Equal(Res.GetString(71), Object.FindObjectOfType<SimplePopup>().GetComponentInChildren<TextMesh>().text);
			// The popup is tapped at (0, -20) before the next drag starts.
			Host.Tap(0, -20);
		}
		Assert.Equal(17, M.equipment.equip[1].item.id);
		Assert.Null(M.quickbar.quickSlot[3].item);

		Shop.a.EnterShop(new System.Collections.Generic.List<int> { 1 });
		// Selling the bag slot brings gold to 20. Buying from S0 at (40, -10) takes 10; the bought
		// item lands where the drag ends and S0 stays put.
		Host.Drag(-60, 90, 200, -20);
		Assert.Equal(20, Player.a.gold);
		Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 2, 2, 49 }, Ids());
		Host.Drag(40, -10, -150, -60);
		Assert.Equal(new[] { 10, 1 }, new[] { Player.a.gold, Inventory.a.list.Last().item.id });
		Assert.Equal(new[] { -150f, -60f, 40f, -10f }, Pos(Inventory.a.list.Last()).Concat(Pos(GameObject.Find("S0").transform)));
	}

	/// <summary>
	/// Touches that begin on the world at (150, 120) and end on an equipment, shop or craft slot
	/// neither move nor trigger it. Selling the equipped weapon afterwards leaves the bare 1-2
	/// damage at speed 1.
	/// </summary>
	[Fact]
	public void SlotsStayPutWhenSoldFromOrATouchEndsOnThem()
	{
		Host.Start();
		Host.Tap(212, -146);
		Shop.a.EnterShop(new System.Collections.Generic.List<int> { 1 });
		CraftBox.bShow = true;
		// a touch that starts on the world and ends on a slot
		foreach (float x in new[] { 100, 40, 190 })
			Host.Drag(150, 120, x, x > 50 ? 80 : -10);
		Host.Drag(100, 80, 200, -20);
		Assert.Equal(10, Player.a.gold);
		Assert.Equal(new[] { 1f, 2f, 1f }, Dam());
		Assert.Equal(new[] { 100f, 80f, 40f, -10f, 190f, 80f }, Pos(M.equipment.equip[1]).Concat(Pos(GameObject.Find("S0").transform)).Concat(Pos(GameObject.Find("C0").transform)));
	}
}
