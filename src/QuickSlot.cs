using Pelvato;

/// <summary> A shortcut to an item, never dragged; children Count (stack) and Mark ("E" when equipped) </summary>
public class QuickSlot : ItemSlot
{
	public override void OnAwake() { tag = "quick"; }
	public override void OnPress() { ItemManager.a.ShowInfo(item, true); }
	public override void OnDrag() {}
	public override void OnRelease() { ItemManager.a.HideInfo(); }

	bool Like(Item it) { return it && item && it.type == item.type && it.index == item.index && it.prefix == item.prefix; }

	/// <summary> How many like it the inventory holds </summary>
	public void SetStackNumber()
	{
		int n = 0;
		foreach (ItemSlot s in Inventory.a.list)
			if (Like(s.item))
				n++;
		GetChild<Text>("Count").text = n > 0 ? "" + n : "";
	}

	public void CheckEquip()
	{
		bool b = false;
		foreach (Item it in Player.a.equipped)
			b |= Like(it) && it.special == item.special;
		GetChild<Text>("Mark").text = b ? "E" : "";
	}
}
