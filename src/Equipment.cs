using Pelvato;

/// <summary> Equip slots (types 0 arrows, 1 weapon, 4 armour) and the stats text; starts hidden </summary>
public class Equipment : Obj
{
	public static Equipment a;
	public EquiptSlot[] equip;
	public Text info;

	/// <summary> Showing it refreshes the stats text </summary>
	public bool bShow
	{
		get { return !bHide; }
		set
		{
			bHide = !value;
			if (value)
				Player.a.SetInfo();
		}
	}

	public override void OnAwake()
	{
		a = this;
		equip = GetComponentsInChildren<EquiptSlot>();
		System.Array.Sort(equip, (p, q) => p.type - q.type);
		info = GetChild<Text>("Info");
		bHide = true;
	}

	public EquiptSlot GetEquipSlot(Item item)
	{
		foreach (EquiptSlot s in equip)
			if (item && s.type == item.type)
				return s;
		return null;
	}
}
