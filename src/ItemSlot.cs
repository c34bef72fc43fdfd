/*
 * A draggable slot that treats the first child carrying an Item as its item and moves that item to
 * other slots when the pointer is released. OnPress stores the slot's position, raises it and
 * shows item info. OnDrag makes the slot follow the pointer. OnRelease sells or drops the item, or
 * else snaps the slot back and hands the item to a craft, equipment or quick slot under the
 * pointer. SwapItem moves or exchanges items with another slot, and equipment slots accept only
 * the item types that Equipment maps to them.
 */
using UnityEngine;
using Pelvato;

public class ItemSlot : CtrlButton
{
	protected Vector3 basePosition;
	protected bool _bPressed;

	public ItemSlot(){}

	public static ItemSlot Make()
	{
		ItemSlot obj = new GameObject("ItemSlot").AddComponent<ItemSlot>();
		obj.tag = "item";


		return obj;
	}

	/// <summary>
	/// The setter moves a non-null item under this slot and onto its position, and destroys the
	/// current item on null. Both cases notify ItemManager. The getter returns the first child with
	/// an Item component, or null.
	/// </summary>
	public virtual Item item
	{
		set
		{
			if(value)
			{
				value.transform.parent = transform;
				value.transform.position = transform.position;
			}
			else
			{
				if(item)
					Destroy(item.gameObject);
			}

			ItemManager.a.ChangeItemState();
		}
		get
		{
			for(int i = 0; i < transform.childCount; i++)
			{
				if((transform.GetChild(i).gameObject != null) &&
				   transform.GetChild(i).gameObject.GetComponent<Item>())
					return transform.GetChild(i).gameObject.GetComponent<Item>();
			}
			return null;
		}
	}

	/// <summary>
	/// While pressed, every point counts as a hit so the drag continues off the slot. Otherwise the
	/// hit area is an open 16-unit square around the slot, and hidden or locked slots never hit; a
	/// slot at (100, 50) hits x in (92, 108) and y in (42, 58).
	/// </summary>
	public override bool IsBound (float _x, float _y)
	{
		if (_bPressed)
			return true;

		if (!bHide && !bLock &&
		    gameObject.transform.position.x - 8 < _x && gameObject.transform.position.x + 8 > _x && gameObject.transform.position.y - 8 < _y && gameObject.transform.position.y + 8 > _y)
			return true;
		return false;
	}
	
	/// <summary>
	/// Attaches the new item with AddChild rather than the item setter, so ItemManager is not
	/// notified. Destroy removes the old item only at the end of the frame, unlike the
	/// DestroyImmediate in the overload below.
	/// </summary>
	public void SetItem(int type, int index, int prefix)
	{
		if(item)
			Destroy(item.gameObject);

		Item itItem = Item.Make(type, index, prefix, false);
		itItem.transform.position	= transform.position;
		AddChild(itItem);
	}

	/// <summary> A fresh copy, the old item gone at once (quick and craft slots) </summary>
	public void SetItem(int type, int index, int prefix, bool special)
	{
		if(item)
			DestroyImmediate(item.gameObject);
		item = Item.Make(type, index, prefix, special);
	}
	
	/// <summary>
	/// The stored position is where OnRelease puts the slot back; the guard ignores repeated
	/// presses while a drag is under way.
	/// </summary>
	public override void OnPress ()
	{
		if (_bPressed)
			return;
		
		basePosition = transform.position;
		
		z = 30;
		EnableTrans = false;
		_bPressed = true;
		
		gameObject.KillTween();
		SetScale(1);
		
		ItemManager.a.ShowInfo(item, false, 0);
	}
	
	/// <summary>
	/// For an equipment slot, the move happens only if Equipment maps this item to that slot, and
	/// false is returned otherwise. An empty equipment slot takes the item and this slot leaves the
	/// inventory; an occupied one exchanges items. For equipment types above zero, the item coming
	/// back is unequipped and the new one equipped. Other destinations take or exchange the item
	/// and return true.
	/// </summary>
	public virtual bool SwapItem(ItemSlot dest)
	{
		if(dest as EquiptSlot)
		{
			EquiptSlot equipt = (EquiptSlot)dest;
			if(Equipment.a.GetEquipSlot(item) == equipt)
			{
				if(equipt.item == null)
				{
					equipt.item = item;
					Inventory.a.RemoveSlot(this);
				}	
				else
				{
					Item temp = equipt.item;
					equipt.item = item;
					item = temp;
				}

				if(equipt.type > 0)
				{
					if(item)
						item.Unequip();
					if(equipt.item)
						dest.item.Equip();

					Player.a.SetEquip();
				}

				return true;
			}
			return false;
		}
		else
		{
			if (dest.item == null)
			{
				dest.item = item;
				if(dest as ShopSlot)
				{
					Inventory.a.RemoveSlot(this);
				}
			}
			else
			{
				Item temp = dest.item;
				dest.item = item;
				item = temp;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Selling and inventory drops return before the slot is put back. Craft and quick slots
	/// receive a copy through SetItem, so this slot keeps its original item.
	/// </summary>
	public override void OnRelease ()
	{
		_bPressed	= false;
		
		ItemManager.a.HideInfo();
		
		if(Shop.IsInBox(inputevent.x, inputevent.y))
		{
			Shop.a.SellItem(item, inputevent.x, inputevent.y);
			Inventory.a.RemoveSlot(this);
			Player.a.SetInfo();
			return;
		}
		else if(Inventory.a.IsInInvenbox(inputevent.x, inputevent.y))
		{
			Inventory.a.DropSlotInven(this);
			return;
		}
		
		transform.position	= basePosition;
		
		if(!item)
			return;
		
		if(CraftBox.bShow)
		{	
			CraftSlot slot;
			foreach(GameObject _obj in GameObject.FindGameObjectsWithTag("craft"))
			{
				slot = (CraftSlot)(Obj)_obj;
				if(slot.IsBound(inputevent.x, inputevent.y) && slot != this)
				{
					slot.SetItem(item.type, item.index, item.prefix, item.special);
					return;
				}
			}
		}
		
		ItemSlot _slot;
		
		foreach(GameObject _obj in GameObject.FindGameObjectsWithTag("equipt"))
		{
			_slot = (ItemSlot)(Obj)_obj;
			if(_slot.IsBound(inputevent.x, inputevent.y) && _slot != this)
			{
				if(item.bUsable)
				{
					SwapItem(_slot);
					// Removes this slot when the swap went into an empty equipment slot and left
					// this one without an item.
					if(!item)
						Inventory.a.RemoveSlot(this);
				}
				else
					SimplePopup.Make(Res.GetString(71), 1, null, null);
				return;
			}
		}
		
		if(item as Weapon || item as Arrow || item as Potion || item as Scroll)
			foreach(GameObject _obj in GameObject.FindGameObjectsWithTag("quick"))
		{
			QuickSlot qSlot = (QuickSlot)(Obj)_obj;
			if(qSlot.IsBound(inputevent.x, inputevent.y) && qSlot != this)
			{
				if(item.bUsable)
					qSlot.SetItem(item.type, item.index, item.prefix, item.special);
				else
					SimplePopup.Make(Res.GetString(71), 1, null, null);
				return;
			}
		}
	}
	/// <summary>
	/// Follows the pointer only while pressed and while inputevent reports the input as not
	/// clickable.
	/// </summary>
	public override void OnDrag ()
	{
		if (_bPressed && !inputevent.bClickable)
		{
			x = inputevent.x;
			y = inputevent.y;
		}
	}
}
