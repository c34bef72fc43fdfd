/// <summary>
/// Item.Make attaches this for type 3; it adds nothing to Item.
/// </summary>
public class Scroll : Item
{
}
