/// <summary>
/// Item.Make attaches this for type 0; it adds nothing to Item.
/// </summary>
public class Arrow : Item
{
}
