using System.Collections.Generic;
using UnityEngine;

/// <summary> The dungeon floor: tiles, walls, shop and monsters, loaded from the map text. </summary>
public class Stage : Obj
{
	public struct MapBound
	{
		public int x, y, w, h;
	}

	public static Stage instance;
	public static Stage a { get { return instance; } }

	public int stageNum = 1;
	public int XSIZE, YSIZE;
	/// <summary> Low four bits: 0 wall, 1 floor, 5 stairs, 6 shop; bits 4-7 a layer. </summary>
	public int[,] tileset;
	public MapBound mapBound;
	public bool bLoadingDone;
	bool[,] seen;
	Minimap minimap;

	public override void OnAwake()
	{
		instance = this;
		// Row 0 of the file is the top, the highest y.
		string[] rows = Resources.Load<TextAsset>("stage" + stageNum).text.Replace("\r", "").Trim('\n').Split('\n');
		YSIZE = rows.Length;
		XSIZE = rows[0].Length;
		tileset = new int[XSIZE, YSIZE];
		seen = new bool[XSIZE, YSIZE];
		mapBound = new MapBound { x = XSIZE, y = YSIZE };
		for (int r = 0; r < YSIZE; r++)
			for (int x = 0; x < XSIZE && x < rows[r].Length; x++)
			{
				int y = YSIZE - 1 - r;
				char c = rows[r][x];
				Vector3 p = new Vector3(x, 0, y);
				tileset[x, y] = c == '#' ? 0 : c == '>' ? 5 : c == 'S' ? 6 : 1;
				if (c == '#')
				{
					Make("Block", p).AddComponent<Block>();
					continue;
				}
				mapBound.x = Mathf.Min(mapBound.x, x);
				mapBound.y = Mathf.Min(mapBound.y, y);
				mapBound.w = Mathf.Max(mapBound.w, x);
				mapBound.h = Mathf.Max(mapBound.h, y);
				if (c == 'S')
					Make("Shop", p).AddComponent<ShopBlock>().InitShop();
				else if (c == 'P' && Player.a)
					Player.a.position = p;
				else if (c == 'M')
				{
					GameObject go = Make("Monster", p);
					go.GetComponent<BoxCollider>().size = new Vector3(0.8f, 1, 0.8f);
					AI ai = go.AddComponent<AI>();
					ai.bRoam = true;
					ai.body = go.AddComponent<Monster>();
				}
			}
	}

	/// <summary> A child at p with a BoxCollider. </summary>
	GameObject Make(string name, Vector3 p)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.position = p;
		go.AddComponent<BoxCollider>();
		return go;
	}

	public int GetTile(int x, int y)
	{
		if (x < 0 || y < 0 || x >= XSIZE || y >= YSIZE)
			return 0;
		return tileset[x, y] & 0xf;
	}

	public bool GetSeenTile(Vector3 p)
	{
		int x = Mathf.RoundToInt(p.x), y = Mathf.RoundToInt(p.z);
		return x >= 0 && y >= 0 && x < XSIZE && y < YSIZE && seen[x, y];
	}

	/// <summary> A random item id of that type from the item table (99: any type). </summary>
	public int AddItemID(int type)
	{
		List<string[]> rows = new List<string[]>();
		foreach (string[] r in CSVReader.SplitCsvGrid("items"))
			if (type == 99 || int.Parse(r[0]) == type)
				rows.Add(r);
		string[] s = rows[Random.Range(0, rows.Count)];
		return Item.ID(int.Parse(s[0]), int.Parse(s[1]), 0, false);
	}

	/// <summary> Marks tiles within 3 of the player as seen; the first frame also starts the minimap. </summary>
	void Update()
	{
		if (!Player.a)
			return;
		int px = Mathf.RoundToInt(Player.a.position.x), py = Mathf.RoundToInt(Player.a.position.z);
		for (int x = Mathf.Max(0, px - 3); x <= px + 3 && x < XSIZE; x++)
			for (int y = Mathf.Max(0, py - 3); y <= py + 3 && y < YSIZE; y++)
				if (!seen[x, y])
				{
					seen[x, y] = true;
					if (bLoadingDone && minimap)
						minimap.SetSeenTile(x, y);
				}
		if (!bLoadingDone)
		{
			// After every Start, so the minimap has found its children.
			minimap = FindObjectOfType<Minimap>();
			if (minimap)
				minimap.MapInit();
			bLoadingDone = true;
		}
	}
}
