/*
 * Holds the hero's stats and a single static instance, set in OnAwake and reached through
 * Player.a. The static constructor reads the class row chosen by the setup before the type is
 * first used. OnAwake sets defaults, then overwrites them from the save file that SaveGameData
 * writes. Each frame Update walks toward the target until it is in reach, then attacks.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary> The hero. </summary>
public class Player : Character
{
	public static Player instance;
	public static Player a { get { return instance; } }

	public static bool bQuick = false;
	public static string savefilename = "savegame";
	public static int startItemIndex, classHPBonus, classMPBonus;
	public static int[] classPrimeAttri = new int[2];
	static JSONNode setup;
	static readonly string[] attrNames = { "strength", "agility", "intellect", "vitality", "willpower" };

	public int level = 1, xp, maxxp = 1, gold;
	public float mp = 3;
	public List<Item> equipped = new List<Item>();
	int[] raw = { 3, 3, 3, 3, 3 };
	GameObject weapon;

	/// <summary> Class table row of the class in the setup: prime attributes, hp and mp bonus, start kit. </summary>
	static Player()
	{
		// The setup's class value picks the row of the class table.
		string[] r = CSVReader.GetRowData("class", GetGameSetup("class").AsInt);
		classPrimeAttri[0] = int.Parse(r[0]);
		classPrimeAttri[1] = int.Parse(r[1]);
		classHPBonus = int.Parse(r[2]);
		classMPBonus = int.Parse(r[3]);
		startItemIndex = int.Parse(r[4]);
	}

	public static JSONNode GetGameSetup(string key)
	{
		if (setup == null)
		{
			// Loaded once and cached; if loading fails, an empty JSONClass takes its place, so
			// later reads and SetGameSetup still have a node.
			try { setup = JSONNode.LoadFromFile("setup"); }
			catch { setup = new JSONClass(); }
		}
		return setup[key];
	}

	public static void SetGameSetup(string key, int v)
	{
		GetGameSetup(key).AsInt = v;
		setup.SaveToFile("setup");
	}

	public static void SaveGameData()
	{
		Player p = a;
		JSONNode n = new JSONClass();
		n["level"].AsInt = p.level;
		n["xp"].AsInt = p.xp;
		n["gold"].AsInt = p.gold;
		n["hp"].AsFloat = p.hp;
		n["mp"].AsFloat = p.mp;
		n["mindam"].AsFloat = p.mindam;
		n["maxdam"].AsFloat = p.maxdam;
		n["attackSpeed"].AsFloat = p.attackSpeed;
		for (int i = 0; i < 5; i++)
			n[attrNames[i]].AsInt = p.raw[i];
		n["item"] = ItemManager.a.GetJSON();
		// bQuick picks the quicksave file over savefilename, the same choice that OnAwake reads
		// from.
		n.SaveToFile(bQuick ? "quicksave" : savefilename);
	}

	public override void OnAwake()
	{
		instance = this;
		hp = maxhp;
		mindam = 1;
		maxdam = 2;
		moveSpeed = 3;
		fov = 180;
		// If a read throws partway, the fields already read keep their loaded values and the rest
		// keep the defaults set above.
		try
		{
			JSONNode n = JSONNode.LoadFromFile(bQuick ? "quicksave" : savefilename);
			level = n["level"].AsInt;
			// maxxp isn't saved; it is set from the level, so a level 3 player needs 3 XP.
			maxxp = level;
			xp = n["xp"].AsInt;
			gold = n["gold"].AsInt;
			hp = n["hp"].AsFloat;
			mp = n["mp"].AsFloat;
			mindam = n["mindam"].AsFloat;
			maxdam = n["maxdam"].AsFloat;
			attackSpeed = n["attackSpeed"].AsFloat;
			for (int i = 0; i < 5; i++)
				raw[i] = n[attrNames[i]].AsInt;
		}
		catch
		{
		}
	}

	/// <summary> Raw attribute, without what equipment gives. </summary>
	public int getRawData(string name)
	{
		return raw[System.Array.IndexOf(attrNames, name)];
	}

	/// <summary> Raw value plus one per equipped item whose prefix is i + 1. </summary>
	int Attr(int i)
	{
		// Prefixes 1 to 5 raise strength through willpower: strength 3 with two prefix-1 items
		// equipped gives 5.
		int v = raw[i];
		foreach (Item it in equipped)
			if (it && it.prefix == i + 1)
				v++;
		return v;
	}

	public int strength { get { return Attr(0); } set { raw[0] = value; } }
	public int agility { get { return Attr(1); } set { raw[1] = value; } }
	public int intellect { get { return Attr(2); } set { raw[2] = value; } }
	public int vitality { get { return Attr(3); } set { raw[3] = value; } }
	public int willpower { get { return Attr(4); } set { raw[4] = value; } }

	/// <summary> The maxima grow by the class's bonus each level. </summary>
	public override float maxhp
	{
		// Level 1 has 5 HP; with classHPBonus 2, level 4 has 5 + 2 * 3 = 11.
		get { return 5 + classHPBonus * (level - 1); }
	}

	public float maxmp
	{
		get { return 3 + classMPBonus * (level - 1); }
	}

	protected override float reach
	{
		get { return attackRange + size + 0.5f; }
	}

	/// <summary> Walks to the target and attacks it once in reach. </summary>
	protected override void Update()
	{
		base.Update();
		if (!target)
			return;
		bool bReach = Distance(target) <= reach;
		// A new attack starts only while none is under way, so the pending Invoke isn't restarted
		// each frame; out of reach, the walk is aimed again at the target's current position.
		if (bReach && state != State.ATTACK)
			DoAttack(attackSpeed);
		else if (!bReach)
			SetDestination(target.transform.position);
	}

	protected override void Die()
	{
		AI.DisableAI();
	}

	public void AddXP(int n)
	{
		xp += n;
		// xp isn't reset here, so every call made while xp stays at or above maxxp calls
		// Levelup.Make again.
		if (xp >= maxxp)
			Levelup.Make();
	}

	public void EquipItem(Item item)
	{
		if (!equipped.Contains(item))
			equipped.Add(item);
	}

	public void UnequipItem(Item item)
	{
		equipped.Remove(item);
	}

	/// <summary> An empty placeholder in the hand, named after the weapon's prefab. </summary>
	public void EquipWeapon(string prefab)
	{
		UnequipWeapon();
		weapon = new GameObject(prefab);
		weapon.transform.parent = transform;
		weapon.transform.localPosition = Vector3.zero;
	}

	public void UnequipWeapon()
	{
		if (weapon)
			Destroy(weapon);
		weapon = null;
	}

	public void SetEquip()
	{
		SetInfo();
	}

	/// <summary> Stats text in the equipment panel. </summary>
	public void SetInfo()
	{
		if (Equipment.a == null)
			return;
		// Passes 1 / attackSpeed, the inverse of the hit delay that Update passes to DoAttack.
		Equipment.a.info.text = "Lv " + level + "  XP " + xp + "/" + maxxp + "\nHP " + Mathf.CeilToInt(hp) + "/" + maxhp
			+ "\nSTR " + strength + " AGI " + agility + " INT " + intellect + "\nVIT " + vitality + " WIL " + willpower
			+ "\nDMG " + mindam + "-" + maxdam + " " + Weapon.GetAttackSpeed(1f / attackSpeed);
	}
}
