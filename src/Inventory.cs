using System.Collections.Generic;
using UnityEngine;
using Pelvato;

/// <summary> Item slots placed freely in a box on the left (x -230..-10, y -95..100), a 20-unit grid of 11 x 10 cells </summary>
public class Inventory : Obj
{
	public static Inventory a;
	public List<ItemSlot> list = new List<ItemSlot>();
	public CtrlButton learnBtn, btnUse, btnSort;

	/// <summary> Showing it refreshes the gold and weight text </summary>
	public bool bShowInventory
	{
		get { return !bHide; }
		set
		{
			bHide = !value;
			if (value)
				SetInfoText();
		}
	}

	public float weight
	{
		get
		{
			float w = 0;
			foreach (ItemSlot s in list)
				if (s.item)
					w += s.item.weight;
			return w;
		}
	}

	public override void OnAwake()
	{
		a = this;
		learnBtn = GetChild<CtrlButton>("learnBtn");
		btnUse = GetChild<CtrlButton>("btnUse");
		btnSort = GetChild<CtrlButton>("btnSort");
		learnBtn.bHide = btnUse.bHide = true;
		btnSort.AddListener("OnRelease", Sort);
	}

	static Vector2 Cell(int i) { return new Vector2(-220 + 20 * (i % 11), 90 - 20 * (i / 11)); }

	/// <summary> At (x, y) when bPos, else in the first free cell </summary>
	public ItemSlot AddInventoryItem(Item item, float x, float y, bool bPos)
	{
		for (int i = 0; !bPos && i < 110; i++)
		{
			Vector2 c = Cell(i);
			if (!list.Exists(s => Mathf.Abs(s.x - c.x) < 10 && Mathf.Abs(s.y - c.y) < 10))
			{
				x = c.x;
				y = c.y;
				bPos = true;
			}
		}
		ItemSlot slot = ItemSlot.Make();
		AddChild(slot);
		slot.x = x;
		slot.y = y;
		slot.z = 50;
		list.Add(slot);
		slot.item = item;
		return slot;
	}

	public void AddItem(int type, int index, int prefix)
	{
		AddInventoryItem(Item.Make(type, index, prefix, false), 0, 0, false);
	}

	/// <summary> Grid by type and index </summary>
	public void Sort()
	{
		list.Sort((p, q) => Key(p) - Key(q));
		for (int i = 0; i < list.Count; i++)
		{
			Vector2 c = Cell(i);
			list[i].x = c.x;
			list[i].y = c.y;
			list[i].z = 50;
		}
	}

	static int Key(ItemSlot s) { return s.item ? s.item.type << 8 | s.item.index : 0; }

	/// <summary> A slot of the list goes with its item; another slot only loses its item (unequipped first) </summary>
	public void RemoveSlot(ItemSlot slot)
	{
		if (list.Remove(slot))
		{
			Destroy(slot.gameObject);
			ItemManager.a.ChangeItemState();
			return;
		}
		if (slot as EquiptSlot && slot.item)
			slot.item.Unequip();
		slot.item = null;
	}

	public bool IsInInvenbox(float x, float y)
	{
		return !bHide && x > -230 && x < -10 && y > -95 && y < 100;
	}

	/// <summary> A list slot stays where dropped; an equip slot's item moves into a new slot there, unequipped </summary>
	public void DropSlotInven(ItemSlot slot)
	{
		slot.z = 50;
		EquiptSlot e = slot as EquiptSlot;
		if (!e)
			return;
		Item it = e.item;
		if (it)
		{
			AddInventoryItem(it, e.x, e.y, true);
			it.Unequip();
		}
		e.Back();
	}

	public void SetInfoText()
	{
		GetChild<Text>("Gold").text = "Gold " + Player.a.gold;
		GetChild<Text>("Weight").text = "Weight " + weight + "/" + Player.a.strength * 10;
	}
}
