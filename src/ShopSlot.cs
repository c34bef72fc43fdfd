/// <summary> Dropped in the inventory box it buys a copy when the player has the gold; always snaps back </summary>
public class ShopSlot : ItemSlot
{
	public override void OnPress()
	{
		base.OnPress();
		if (item)
			ItemManager.a.ShowInfo(item, false, item.price);
	}

	public override void OnRelease()
	{
		if (!_bPressed)
			return;
		float x = inputevent.x, y = inputevent.y;
		if (item && Inventory.a.IsInInvenbox(x, y) && Player.a.gold >= item.price)
		{
			Player.a.gold -= item.price;
			Inventory.a.AddInventoryItem(Item.Make(item.id), x, y, true);
		}
		transform.position = basePosition;
		_bPressed = false;
		ItemManager.a.HideInfo();
	}
}
