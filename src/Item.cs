/*
 * Builds items from a packed id or from its parts: Make picks the component by type, then scans
 * every row of the items table for a matching type and index and copies name, level, price, weight
 * and, for a weapon, its attack values. The id keeps type in 4 bits, index and prefix in 6 bits
 * each, and special in bit 16.
 */
using UnityEngine;
using Pelvato;

/// <summary> An item of the table `items`; id = type | index << 4 | prefix << 10 | special << 16 </summary>
public class Item : Obj
{
	public int type, index, prefix;
	public bool special;
	public string itemName = "";
	public int level, price;
	public float weight;

	public int id { get { return ID(type, index, prefix, special); } }
	public bool bUsable { get { return level <= Player.a.level; } }

	public virtual void Equip() { Player.a.EquipItem(this); }
	public virtual void Unequip() { Player.a.UnequipItem(this); }

	public static int ID(int type, int index, int prefix, bool special)
	{
		return type | index << 4 | prefix << 10 | (special ? 1 << 16 : 0);
	}

	public static Item Make(int id)
	{
		// Unpacks the same layout: id 1042 = 2 | 1 << 4 | 1 << 10 gives type 2, index 1, prefix 1,
		// not special.
		return Make(id & 15, id >> 4 & 63, id >> 10 & 63, (id >> 16 & 1) == 1);
	}

	/// <summary> The subclass by type (0 Arrow, 1 Weapon, 2 Potion, 3 Scroll, 15 Spell), filled from its row, with a name label </summary>
	public static Item Make(int type, int index, int prefix, bool special)
	{
		// Type 15 goes to Spell.Make with index + 15, skipping the row lookup and the label.
		if (type == 15)
			return Spell.Make(index + 15);
		GameObject go = new GameObject("Item");
		Item it = (Item)go.AddComponent(type == 0 ? typeof(Arrow) : type == 1 ? typeof(Weapon)
			: type == 2 ? typeof(Potion) : type == 3 ? typeof(Scroll) : typeof(Item));
		it.type = type;
		it.index = index;
		it.prefix = prefix;
		it.special = special;
		foreach (string[] r in CSVReader.SplitCsvGrid("items"))
		{
			// There is no break, so a later matching row overwrites what an earlier one set.
			if (int.Parse(r[0]) != type || int.Parse(r[1]) != index)
				continue;
			it.itemName = go.name = r[2];
			it.level = int.Parse(r[3]);
			it.price = int.Parse(r[4]);
			it.weight = F(r[5]);
			Weapon w = it as Weapon;
			if (w)
			{
				w.prefab = r[6];
				w.attackType = int.Parse(r[7]);
				w.damage[0] = F(r[8]);
				w.damage[1] = F(r[9]);
				w.attackPerTurn = F(r[10]);
			}
		}
		// When no row matched, itemName stays "" and the label is empty.
		it.AddChild(Text.Make(it.itemName));
		return it;
	}

	static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }
}
