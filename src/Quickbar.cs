/// <summary> The quick slots along the bottom </summary>
public class Quickbar : Obj
{
	public QuickSlot[] quickSlot;

	public override void OnAwake() { quickSlot = GetComponentsInChildren<QuickSlot>(); }
}
