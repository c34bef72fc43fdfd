using UnityEngine;

/// <summary> Something a character can aim at: a character or a block. </summary>
public abstract class Attackable : Obj3D
{
	public virtual bool AttackedBy(Character attacker, Projectile projectile = null)
	{
		return false;
	}
}
