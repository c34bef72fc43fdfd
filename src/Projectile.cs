/// <summary> A shot (the type only). </summary>
public class Projectile : Obj3D
{
}
