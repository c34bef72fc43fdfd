/*
 * Manages the player's items across inventory, equipment and quickbar, and drives the shared item
 * info panel. Init loads saved items from the quick or regular save, falling back to a starting
 * kit read from CSV when loading throws, and GetJSON writes the same three sections back out.
 * ShowInfo and HideInfo toggle the info panel together with the inventory's learn, use and sort
 * buttons. ChangeItemState defers a refresh of weight, quick slots and player stats by 0.1
 * seconds.
 */
using UnityEngine;
using SimpleJSON;

public class ItemManager : Obj
{
	public Inventory inventory;
	public Equipment equipment;
	public Quickbar quickbar;

	public ItemInfo itemInfo;


	#region infomgr
	private static ItemManager _instance = null;

	// 정보창에 출력함
	public void ShowInfo(Item item, bool bQuick = false, int _price = 0)
	{
		if( item )
		{
			itemInfo.SetItem(item, bQuick, _price);		

			if( item as Scroll )
			{
				Inventory.a.learnBtn.bHide = false;
			}
			Inventory.a.btnUse.bHide = false;
			Inventory.a.btnSort.bHide = true;
			
		}
	}

	public bool bShowEquip
	{
		get{ return a.inventory.bShowInventory;}
		set
		{
			a.inventory.bShowInventory = value;
			a.equipment.bShow = value;			
		}
	}

	public void HideInfo()
	{
		itemInfo.bHide = true;
		Inventory.a.learnBtn.bHide = true;
		Inventory.a.btnUse.bHide = true;
		Inventory.a.btnSort.bHide = false;
	}




	/// <summary>
	/// Finds the scene instance on first access and caches it.
	/// </summary>
	public static ItemManager a
	{
		get
		{ 
			if (_instance == null)
			{
				_instance = FindObjectOfType<ItemManager>();
			}
			return _instance;
		}
	}
	#endregion





	#region itemmgr
	void LoadItem()
	{
		Item item;

		// Any exception while reading the save drops into the catch, which builds the starting kit
		// instead.
		try
		{
			JSONNode node = null;
			if( Player.bQuick )
			{ node = JSONNode.LoadFromFile("quicksave"); }
			else 
			{ node = JSONNode.LoadFromFile(Player.savefilename); }

			foreach( JSONNode child in node["item"]["inven"].Childs )
			{
				inventory.AddInventoryItem(Item.Make(child[0].AsInt), child[1].AsFloat, child[2].AsFloat, true);
			}

			foreach( JSONNode child in node["item"]["equip"].Childs )
			{
				item = Item.Make(child[1].AsInt);
				equipment.equip[child[0].AsInt].item = item;
			}

			foreach( JSONNode child in node["item"]["quick"].Childs )
			{
				// Quick entries whose low four bits are all set are rebuilt as spells, matching
				// GetJSON's spellID + 15 encoding; the rest are rebuilt as items.
				if((child[1].AsInt & 15) != 15)
				{ quickbar.quickSlot[child[0].AsInt].item = Item.Make(child[1].AsInt); }
				else
				{ quickbar.quickSlot[child[0].AsInt].item = Spell.Make(child[1].AsInt); }
			}
		}

		catch
		{
			// In each CSV row, columns 0-2 build the item. Column 3 is -1 to equip it, or else a
			// copy count for the inventory. Column 4 is a quick slot index, or negative for none.
			foreach(string[] s in CSVReader.SplitCsvGrid("class-start" + Player.startItemIndex))
			{
				
				if( int.Parse(s[3]) == -1)
				{
					item = Item.Make(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]), false);
					equipment.GetEquipSlot(item).item = item;
					item.Equip();						// 장착해준다.
				}
				else
				{
					for( int i = 0; i < int.Parse(s[3]); ++i)
					{
						inventory.AddItem(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]));
					}
				}

				if(int.Parse(s[4]) >= 0)
					quickbar.quickSlot[int.Parse(s[4])].SetItem(int.Parse(s[0]), int.Parse(s[1]), int.Parse(s[2]));
			}

			inventory.Sort();
		}
	}


	/// <summary>
	/// Each section is a list of arrays: inventory as [id, x, y], equipment and quickbar as [slot
	/// index, id], with labelnum packing only occupied slots.
	/// </summary>
	public JSONNode GetJSON()
	{
		JSONNode node = new JSONClass();
		int labelnum = 0;

		// inven
		labelnum = 0;
		foreach(ItemSlot islot in inventory.list)
		{
			if( islot.item )
			{
				node["inven"][labelnum][0].AsInt = islot.item.id;
				node["inven"][labelnum][1].AsFloat = islot.x;
				node["inven"][labelnum][2].AsFloat = islot.y;
				labelnum++;
			}
		}

		//equip
		labelnum = 0;
		for( int i = 0; i < equipment.equip.Length; ++i )
		{
			if( equipment.equip[i].item )
			{
				node["equip"][labelnum][0].AsInt = i;
				node["equip"][labelnum][1].AsInt = equipment.equip[i].item.id;
				labelnum++;
			}
		}

		// quick
		labelnum = 0;
		for( int i = 0; i < quickbar.quickSlot.Length; ++i )
		{
			if( quickbar.quickSlot[i].item )
			{
				node["quick"][labelnum][0].AsInt = i;

				if( quickbar.quickSlot[i].item.type == 15 )
				{
					node["quick"][labelnum][1].AsInt = ((Spell)quickbar.quickSlot[i].item).spellID + 15;
				}
				else
				{
					node["quick"][labelnum][1].AsInt = quickbar.quickSlot[i].item.id;
				}
				labelnum++;
			}
		}

		return node;
	}



	/// <summary>
	/// Returns true when the highest level among equipped and carried items of this type exceeds
	/// the stage cap; type 1 skips items with index 0.
	/// </summary>
	public bool HasItemType(int type)
	{
		// For stage 5 this is min(3, 4) = 3, so a level-4 item makes the method return true.
		int maxLevel = Mathf.Min((Stage.a.stageNum + 1) / 2, Stage.a.stageNum - 1);
		int playerLevel = 0;

		foreach( ItemSlot islot in System.Linq.Enumerable.Concat(equipment.equip, inventory.list) )
		{
			if( islot.item != null )
			{
				if( 	(type == 1 && (islot.item.type == 1 && islot.item.index != 0))
					||	(type != 1 && islot.item.type == type) )
				{
					if( playerLevel < islot.item.level )
					{	playerLevel = islot.item.level; }
				}
			}
		}

		return (playerLevel > maxLevel);
	}
	#endregion



	#region new techs
	private void InvokeSetItemState()
	{
		Overweight.Check();

		foreach(QuickSlot qslot in quickbar.quickSlot)
		{
			qslot.SetStackNumber();
			qslot.CheckEquip();
		}

		Player.a.SetInfo();
		Inventory.a.SetInfoText();
	}



	public void ChangeItemState()
	{
		// Invoke finds the method by name, so renaming InvokeSetItemState silently stops the
		// refresh.
		Invoke("InvokeSetItemState", 0.1f);
	}

	public void Init()
	{
		LoadItem();        
		inventory.bShowInventory = false;
		Shop.a.bHide = true;
	}
	#endregion

	#region unity
	void Awake()
	{
		itemInfo = Find<ItemInfo>("ItemInfo");		
		itemInfo.bHide = true;
	}

	void Update()
	{
	}
	#endregion
}
