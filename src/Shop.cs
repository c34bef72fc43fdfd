using System.Collections.Generic;
using Pelvato;

/// <summary> Six shop slots in a box on the right (x 10..230, y -95..20) beside the inventory </summary>
public class Shop : Obj
{
	public static Shop a;
	ShopSlot[] slots;

	public override void OnAwake()
	{
		a = this;
		slots = GetComponentsInChildren<ShopSlot>();
		GetChild<CtrlButton>("Close").AddListener("OnRelease", () => bHide = true);
	}

	public static bool IsInBox(float x, float y)
	{
		return a && !a.bHide && x > 10 && x < 230 && y > -95 && y < 20;
	}

	/// <summary> Shows those items and opens the inventory and equipment </summary>
	public void EnterShop(List<int> ids)
	{
		bHide = false;
		for (int i = 0; i < slots.Length && i < ids.Count; i++)
		{
			if (slots[i].item)
				DestroyImmediate(slots[i].item.gameObject);
			slots[i].item = Item.Make(ids[i]);
		}
		ItemManager.a.bShowEquip = true;
	}

	public void SellItem(Item item, float x, float y)
	{
		if (item)
			Player.a.gold += item.price;
	}
}
