/// <summary> Holds the equipped item of its type </summary>
public class EquiptSlot : ItemSlot
{
	public int type;

	public override void OnAwake() { tag = "equipt"; }

	/// <summary> Back to where the drag began </summary>
	public void Back() { transform.position = basePosition; }

	/// <summary> Only after its own press; back in place after any drop (sold in the shop too) </summary>
	public override void OnRelease() { if (!_bPressed) return; base.OnRelease(); Back(); }
}
