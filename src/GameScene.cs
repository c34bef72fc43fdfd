using UnityEngine;
using FantasyWarrior;

/// <summary> The game's start: camera, views, player and stage; touches on the world. </summary>
public class GameScene : Pelvato.Scene
{
	public override void OnAwake()
	{
		GameObject cam = new GameObject("Camera");
		cam.tag = "MainCamera";
		Camera c = cam.AddComponent<Camera>();
		c.orthographic = true;
		c.orthographicSize = Screen.height / 2f;
		Obj.Load("Prefabs/UI/minimap");
		ItemManager im = Obj.Load<ItemManager>("Prefabs/UI/items");
		im.inventory = im.Find<Inventory>("Inventory");
		im.equipment = im.Find<Equipment>("Equipment");
		im.quickbar = im.Find<Quickbar>("Quickbar");
		Obj.Load("Prefabs/UI/hud");
		GameObject p = new GameObject("Player");
		p.AddComponent<BoxCollider>();
		p.AddComponent<Player>();
		new GameObject("Stage").AddComponent<Stage>();
		ItemManager.a.Init();
		PlayerUI.a.Init();
	}

	/// <summary> A touch on the world: 16 units a tile around the player at the centre. </summary>
	public override void OnPress()
	{
		Vector3 p = Player.a.position + new Vector3(inputevent.x / 16, 0, inputevent.y / 16);
		p = new Vector3(Mathf.RoundToInt(p.x), 0, Mathf.RoundToInt(p.z));
		foreach (Attackable t in Stage.a.GetComponentsInChildren<Attackable>())
			if (Vector3.Distance(t.transform.position, p) <= 0.5f)
			{
				Player.a.target = t;
				return;
			}
		Player.a.target = null;
		Player.a.SetDestination(p);
	}
}
