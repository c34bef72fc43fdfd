using Pelvato;

/// <summary> Texts Name, Level, Damage, Weight, Price at the top of the screen </summary>
public class ItemInfo : Obj
{
	public void SetItem(Item item, bool bQuick, int price)
	{
		bHide = false;
		Weapon w = item as Weapon;
		T("Name").text = item.itemName;
		T("Level").text = "Lv " + item.level;
		T("Damage").text = w ? "Dam " + w.damage[0] + "-" + w.damage[1] + " " + Weapon.GetAttackSpeed(w.attackPerTurn) : "";
		T("Weight").text = "Wt " + item.weight;
		T("Price").text = price > 0 ? price + " G" : "";
	}

	Text T(string name) { return GetChild<Text>(name); }
}
