/*
 * Checks that equipping a weapon from Item.Make sets the player's damage range and attack speed,
 * adds it to Player.a.equipped and attaches a child named "axe". Unequipping restores 1-2 damage
 * at speed 1 and removes the child a little later. GetAttackSpeed maps values to five words.
 */
using Xunit;

public class WeaponTests
{
	[Fact]
	public void EquipAndUnequipSetTheDamageAndSpeed()
	{
		Host.Start();
		Weapon axe = (Weapon)Item.Make(1, 2, 0, false);
		axe.Equip();
		Assert.Equal(new[] { 4f, 8f }, new[] { Player.a.mindam, Player.a.maxdam });
		Assert.Equal(1f / 0.9f, Player.a.attackSpeed, 4);
		Assert.Contains(axe, Player.a.equipped);
		Assert.Equal("axe", Player.a.transform.GetChild(Player.a.transform.childCount - 1).name);
		axe.Unequip();
		Assert.Equal(new[] { 1f, 2f, 1f }, new[] { Player.a.mindam, Player.a.maxdam, Player.a.attackSpeed });
		Assert.DoesNotContain(axe, Player.a.equipped);
		Host.Run(0.1f);
		Assert.Equal(0, Player.a.transform.childCount);
	}

	[Fact]
	public void AttackSpeedWordsFollowTheBands()
	{
		Host.Start();
		string[] words = { "very slow", "slow", "normal", "fast", "very fast" };
		// 1.4 still gives "fast", and 1.41, just above it, gives "very fast".
		float[] apt = { 0.8f, 1f, 1.2f, 1.4f, 1.41f };
		for (int i = 0; i < 5; i++)
			Assert.Equal(words[i], Weapon.GetAttackSpeed(apt[i]));
	}
}
