using System.Linq;
using System.Reflection;
using UnityEngine;
using Pelvato;
using Xunit;

public class WorldTests
{
	Monster[] m;

	/// <summary> The three monsters at x0, z0, x1, z1, x2, z2, idle, no target, facing yaw dir </summary>
	void Put(float dir, params float[] p)
	{
		for (int i = 0; i < 3; i++)
		{
			m[i].position = new Vector3(p[i * 2], 0, p[i * 2 + 1]);
			m[i].transform.rotation = Quaternion.Euler(0, dir, 0);
			m[i].target = null;
			m[i].state = Character.State.IDLE;
		}
	}

	void Control(int i) { m[i].GetComponent<AI>().Control(); }

	[Fact]
	public void MonstersAttackChaseAlertAndHide()
	{
		Host.Start();
		m = Stage.a.GetComponentsInChildren<Monster>();
		Player p = Player.a;
		// in reach and in sight: attacks, alerts those within 1.7
		Put(-90, 5.9f, 6, 5.9f, 4.1f, 5.9f, 4.5f);
		Control(0);
		Assert.Equal(Character.State.ATTACK, m[0].state);
		Assert.Equal(new Attackable[] { p, null, p }, m.Select(x => x.target));
		// spotted within 4: chases, alerts those within 0.7
		Put(-90, 8, 6, 8, 5.1f, 8, 6.5f);
		Control(0);
		Assert.Equal(Character.State.WALK, m[0].state);
		Assert.Equal(new Attackable[] { p, null, p }, m.Select(x => x.target));
		// a wall between hides the player
		Put(180, 5, 9, 14, 2, 16, 12);
		Control(0);
		Assert.Null(m[0].target);
		Assert.Equal(Character.State.IDLE, m[0].state);
	}

	[Fact]
	public void MonstersRoamHealGiveUpTurnAndStop()
	{
		Host.Start();
		m = Stage.a.GetComponentsInChildren<Monster>();
		Player p = Player.a;
		// idle and far: heals and roams; idle, unseen and near: neither
		Put(90, 14, 9, 9.5f, 6, 16, 12);
		m[0].hp = m[1].hp = 1;
		((Timer)typeof(AI).GetField("aiTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m[0].GetComponent<AI>())).setFrame(1);
		Control(0);
		Control(1);
		Assert.True(m[0].hp > 1);
		Assert.Equal(Character.State.WALK, m[0].state);
		Assert.Equal(1, m[1].hp);
		Assert.Equal(Character.State.IDLE, m[1].state);
		// chasing: gives up past 5, goes on within 5
		Put(90, 10.5f, 6, 9.5f, 6, 16, 12);
		m[0].target = m[1].target = p;
		Control(0);
		Control(1);
		Assert.Equal(new Attackable[] { null, p }, new[] { m[0].target, m[1].target });
		Assert.Equal(new[] { Character.State.IDLE, Character.State.WALK }, new[] { m[0].state, m[1].state });
		// blocked by the east wall: turns
		Put(90, 18, 6, 14, 2, 16, 12);
		m[0].SetDestination(new Vector3(25, 0, 6));
		Host.Run(1);
		Assert.True(Mathf.Abs(m[0].transform.forward.x) < 0.01f, "turned");
		// the player's death stops them all
		p.hp = 0.1f;
		p.AttackedBy(m[0]);
		Assert.All(Stage.a.GetComponentsInChildren<AI>(), ai => Assert.False(ai.enabled));
		Put(-90, 8, 6, 14, 2, 16, 12);
		Host.Run(0.2f);
		Assert.Null(m[0].target);
	}

	[Fact]
	public void MinimapColoursPansFollowsAndResizes()
	{
		Host.Start();
		Minimap mm = Object.FindObjectOfType<Minimap>();
		Image map = mm.GetChild<Image>();
		BorderImage frame = mm.GetChild<BorderImage>();
		Texture2D tex = (Texture2D)map.GetComponent<Renderer>().material.mainTexture;
		// tile (x, y) at pixel (x + 54, y + 57)
		Color floor = Util.Color(0x80C4B083), pc = new Color(1, 1, 0);
		Assert.Equal(new[] { pc, Util.Color(0x80AF5BF7), Util.Color(0x802A2323), floor, default(Color) },
			new[] { tex.GetPixel(59, 63), tex.GetPixel(57, 63), tex.GetPixel(59, 65), tex.GetPixel(60, 63), tex.GetPixel(68, 66) });
		Vector2 c = new Vector2(map.x, map.y);
		Host.Drag(215, 135, 205, 125);
		Assert.Equal(c.x - 10, map.x, 3);
		Assert.Equal(c.y - 10, map.y, 3);
		// the player one tile east: marker moves, new tiles seen, map recentred
		Player.a.position = new Vector3(6, 0, 6);
		Host.Run(0.1f);
		Assert.Equal(new[] { floor, pc, floor }, new[] { tex.GetPixel(59, 63), tex.GetPixel(60, 63), tex.GetPixel(63, 63) });
		float d = 1.37f * Mathf.Sqrt(0.5f);
		Assert.Equal(c.x - d, map.x, 3);
		Assert.Equal(c.y - d, map.y, 3);
		// a drag from the bottom-left corner resizes, top-right fixed, 13 to 290
		Host.Drag(192, 112, 140, 60);
		Assert.Equal(new[] { 105f, 135f, 55f }, new[] { frame.width, frame.left, frame.bottom });
		Assert.Equal(1.92f, map.transform.localScale.x, 3);
		Host.Drag(137, 57, 250, 170);
		Assert.Equal(13, frame.width);
		Host.Drag(229, 149, -100, -140);
		Assert.Equal(290, frame.width);
	}

	[Fact]
	public void ShopBlockOpensTheShopWithSixItems()
	{
		Host.Start();
		ShopBlock sb = Stage.a.GetComponentInChildren<ShopBlock>();
		Assert.True(Shop.a.bHide);
		Host.Tap(-32, 0);
		Assert.Same(sb, Player.a.target);
		Host.Run(3);
		Assert.False(Shop.a.bHide);
		Assert.Null(Player.a.target);
		Assert.Equal(sb.list, Shop.a.GetComponentsInChildren<ShopSlot>().Select(s => s.item.id));
		// four of any type, then two potions, all distinct
		Assert.Equal(new[] { 2, 2 }, sb.list.Skip(4).Select(id => id & 15));
		Assert.Equal(6, sb.list.Distinct().Count());
	}

	[Fact]
	public void TappingTilesWalksAndFights()
	{
		Host.Start();
		Host.Tap(16, 0);
		Host.Run(0.5f);
		Assert.Equal(new Vector3(6, 0, 6), Player.a.position);
		Monster mo = Stage.a.GetComponentsInChildren<Monster>().Last();
		Host.Tap((Mathf.RoundToInt(mo.position.x) - 6) * 16, 0);
		Assert.Same(mo, Player.a.target);
		Host.Run(5);
		Assert.False(mo);
		Assert.Equal(1, Player.a.xp);
		Assert.NotNull(Object.FindObjectOfType<Levelup>());
	}
}
