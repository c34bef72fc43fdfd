/// <summary> A marker shown while the inventory weighs more than strength * 10 </summary>
public class Overweight : Obj
{
	static Overweight a;

	public override void OnAwake()
	{
		a = this;
		bHide = true;
	}

	public static void Check()
	{
		if (a)
			a.bHide = Inventory.a.weight <= Player.a.strength * 10;
	}
}
