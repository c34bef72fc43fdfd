/// <summary> Takes a copy of an item dropped on it </summary>
public class CraftSlot : ItemSlot
{
	public override void OnAwake() { tag = "craft"; }
	public override void OnRelease() { if (_bPressed) base.OnRelease(); }
}
