/// <summary> Holds the equipped item of its type </summary>
public class EquiptSlot : ItemSlot
{
	public int type;

	public override void OnAwake() { tag = "equipt"; }

	/// <summary> Back to where the drag began </summary>
	public void Back() { transform.position = basePosition; }
}
