/*
 * Applies a weapon's damage range and attack rate to the player on equip and restores fixed
 * defaults on unequip; a static helper maps attack speed to display text.
 */
using UnityEngine;

public class Weapon : Item
{
	public string prefab;

	public int attackType;
	public float[] damage = new float[2];
	public float attackPerTurn = 2; // 턴당 2번 공격가능


	/// <summary>
	/// Returns the first band the value does not exceed; for example, 1.1 falls in the 1.2 band.
	/// </summary>
	public static string GetAttackSpeed(float _apt)
	{
		if (_apt <= 0.8f)
		{
			return Res.GetString(14);
		}
		else if (_apt <= 1f)
		{
			return Res.GetString(15);
		}
		else if (_apt <= 1.2f)
		{
			return Res.GetString(16);
		}
		else if (_apt <= 1.4f)
		{
			return Res.GetString(17);
		}
		else
		{
			return Res.GetString(18);
		}
	}



	override public void Equip()
	{
		Player.a.mindam = damage[0];
		Player.a.maxdam = damage[1];
		// For example, two attacks per turn give an attack speed of 0.5.
		Player.a.attackSpeed = 1f / attackPerTurn;

		Player.a.EquipItem(this);
		Player.a.EquipWeapon(prefab);
	}

	override public void Unequip()
	{
		Player.a.mindam = 1;
		Player.a.maxdam = 2;
		Player.a.attackSpeed = 1f;

		Player.a.UnequipItem(this);
		Player.a.UnequipWeapon();
	}
}
