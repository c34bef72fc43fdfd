/// <summary>
/// Item.Make attaches this for type 2; it adds nothing to Item.
/// </summary>
public class Potion : Item
{
}
