using UnityEngine;
using Pelvato;

/// <summary> A spell on the quick bar; saved as spellID + 15 </summary>
public class Spell : Item
{
	public int spellID;

	public static Spell Make(int v)
	{
		Spell s = new GameObject("Spell").AddComponent<Spell>();
		s.type = 15;
		s.index = s.spellID = v - 15;
		s.itemName = "Spell " + s.spellID;
		s.AddChild(Text.Make(s.itemName));
		return s;
	}
}
