/// <summary> Two craft slots; starts hidden </summary>
public class CraftBox : Obj
{
	static CraftBox a;

	public static bool bShow { get { return a && !a.bHide; } set { a.bHide = !value; } }

	public override void OnAwake()
	{
		a = this;
		bHide = true;
	}
}
