/// <summary> A wall of the stage. </summary>
public class Block : Attackable
{
}
