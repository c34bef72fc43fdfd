/*
 * Draws the stage into a copied texture, one pixel per tile, shows it on a -45° rotated Image
 * inside a clipped frame, and keeps the player's pixel at the frame centre. MapInit rebuilds the
 * texture for a new floor. Update repaints the player's pixel as the player moves, and SetMapPos
 * recentres the map. Dragging near the frame's lower-left corner resizes it; dragging elsewhere
 * pans the map.
 */
using UnityEngine;
using Pelvato;

public class Minimap : Control
{
	public float size = 50;
	
	private BorderImage image;
	private Image map;
	
	private Clipping clip;
	private Clipping clip2;
	
	private Texture2D oritex;
	
	private Text level;
	
	private Color tempcolor;
	private Color pccolor = Util.Color(0xFFFFFF00);
	
	private int offsetX;
	private int offsetY;
	
	private bool bPress		= false;
	private bool bSizable	= false;
	
	private int prePCX;
	private int prePCY;
	
	public override void OnStart ()
	{
		level		= GetChild<Text>("Level");
		image		= GetChild<BorderImage>();
		clip 		= GetChild<Clipping>("Clipping");
		clip2		= GetChild<Clipping>("Clipping2");
		
		image.SetColor(Util.Color(0x80FFFFFF));
		
		level.x = g.hw - 2;
		level.y = g.hh + 1;
		
		SetSize(size);
	}
	
	/// <summary>
	/// Tile values 5, 6 and 0 get fixed colours, and other tiles are coloured by bits 4 to 7 of
	/// tileset. Passing bApply false lets callers batch many SetPixel calls into one Apply.
	/// </summary>
	public void SetSeenTile(int px, int py, bool bApply = true)
	{
		switch(Stage.a.GetTile(px, py))
		{
		case 0x5:
			tempcolor = Util.Color(0x805BF7B3);
			break;
		case 0x6:
			tempcolor = Util.Color(0x80AF5BF7);
			break;
		case 0x0:
			tempcolor = Util.Color(0x802A2323);
			break;
		default:
			int layer = (Stage.a.tileset[px, py] >> 4) & 0xf;
			
			if(layer == 4)
				tempcolor = Util.Color(0xA0D11919);
			else if(layer == 5)
				tempcolor = Util.Color(0xA0427DAB);
			else
				tempcolor = Util.Color(0x80C4B083);
			break;
		}
		
		oritex.SetPixel(px + offsetX, py + offsetY, tempcolor);
		
		if(bApply)
			oritex.Apply();
	}
	
	public void MapInit()
	{
		level.text = Stage.a.stageNum + "F";
		level.SetColor(Util.Color(0x001A1612));
		
		// A new floor's map replaces the last one's texture.
		Destroy(oritex);
		oritex = Instantiate(Resources.Load<Texture2D>("Sprites/map"));
		Vector3 temp = new Vector3();
		
		// Centres the stage within a 128-pixel span; an XSIZE of 100 gives offsetX 14, so tile x 0
		// lands on pixel 14.
		offsetX = (128 - Stage.a.XSIZE) / 2;
		offsetY = (128 - Stage.a.YSIZE) / 2;
		
		// The map Image is created once and reused, and later floors only replace its texture.
		if(map == null)
		{
			map = Image.Make();
			
			AddChild(map);
			map.SetRotate(-45);
			map.z = z - 8;
			map.x = g.hw - image.width / 2;
			map.y = g.hh - image.height / 2;
			map.SetScale((size - 13) / 100f + 1f);
			Clipping.AddItem(map);
		}
		
		for(int x = Stage.a.mapBound.x; x <= Stage.a.mapBound.w; x++) {
			for(int y = Stage.a.mapBound.y; y <= Stage.a.mapBound.h; y++)
			{
				temp.x = x;
				temp.z = y;
				// The player's tile is painted yellow instead of its tile colour and recorded in
				// prePCX/prePCY so that Update can restore it later.
				if(Mathf.RoundToInt(Player.a.position.x) == x && Mathf.RoundToInt(Player.a.position.z) == y)
				{
					prePCX = x;
					prePCY = y;
					oritex.SetPixel(x + offsetX, y + offsetY, new Color(1, 1, 0));
				}
				else if(Stage.a.GetSeenTile(temp))
					SetSeenTile(x, y, false);
			}
		}
		
		oritex.Apply();
		
		map.SetTexture(oritex);
		SetMapPos();
	}
	
	public override bool IsBound (float _x, float _y)
	{
		if(bPress)
			return true;
		
		// The hit area has no right or top limit: any point right of the frame's left edge and
		// above its bottom counts as a hit.
		if(_x > image.left && _y > image.bottom)
			return true;
		else
			return false;
	}
	
	public override void OnPress ()
	{
		// A press within 10 units of the lower-left corner resizes the frame; anywhere else the
		// drag pans the map.
		if(inputevent.x < image.left + 10 && inputevent.y < image.bottom + 10)
			bSizable = true;
		else
			bSizable = false;
		
		bPress = true;
	}
	
	public override void OnRelease ()
	{
		bPress = false;
		bSizable = false;
	}
	
	/// <summary>
	/// Map scale is (px - 13) / 100 + 1, so px 50 gives 1.37. The clip rectangle is inset 3 units
	/// from the frame's corner.
	/// </summary>
	public void SetSize(float px)
	{
		image.SetMeshScale(px, px);
		
		image.x = g.hw;
		image.y = g.hh;
		
		clip._px = image.left + 3;
		clip._py = image.bottom + 3;
		clip._pw = image.width;
		clip._ph = image.height;
		
		clip2.x = image.left;
		clip2.y = image.bottom;
		
		size = px;
		
		if(map != null)
		{
			map.x = g.hw - image.width / 2;
			map.y = g.hh - image.height / 2;
			map.SetScale((px - 13) / 100f + 1f);
			SetMapPos();
		}
		
		clip.SetMesh();
	}
	
	public override void OnDrag ()
	{
		if(!bPress)
			return;
		
		// The size is the pointer's larger axis distance from (g.hw, g.hh) plus 5, clamped to [13,
		// g.h - 30]. This local variable hides the field, which SetSize updates.
		float size = Mathf.Max(g.hw - inputevent.x + 5, g.hh - inputevent.y + 5);
		
		if(size < 13)
			size = 13;
		else if(size > g.h - 30)
			size = g.h - 30;
		
		if(bSizable)
		{
			SetSize(size);
		}
		else
		{
			map.x += inputevent.dx;
			map.y += inputevent.dy;
		}
	}
	
	void SetMapPos()
	{
		// Takes the player pixel's offset from texture pixel 64, scales it, and rotates it by 45°,
		// then places the map so that point sits 2 units past the frame centre. A player at pixel
		// 64 gives rX = rY = 0.
		float mX = (prePCX + offsetX - 64) * map.transform.localScale.x;
		float mY = (prePCY + offsetY - 64) * map.transform.localScale.y;
		
		float rX = Mathf.Cos(Mathf.PI/4) * mX - Mathf.Sin(Mathf.PI/4) * mY;
		float rY = Mathf.Sin(Mathf.PI/4) * mX + Mathf.Cos(Mathf.PI/4) * mY;
			
		map.x = image.left + image.width / 2 + 2 - rX;
		map.y = image.bottom + image.height / 2 + 2 - rY;
	}
	
	void Update()
	{
		if(map == null)
			return;
		
		// On a change of rounded tile, the old tile is repainted from stage data and the new one
		// in pccolor. The map is recentred only when the user is not dragging it.
		if(prePCX != Mathf.RoundToInt(Player.a.position.x) || prePCY != Mathf.RoundToInt(Player.a.position.z))
		{
			SetSeenTile(prePCX, prePCY, false);
			prePCX = Mathf.RoundToInt(Player.a.position.x);
			prePCY = Mathf.RoundToInt(Player.a.position.z);
			oritex.SetPixel(prePCX + offsetX, prePCY + offsetY, pccolor);
			if(!bPress)
				SetMapPos();
			oritex.Apply();
		}
	}
}
