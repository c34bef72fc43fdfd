using System.Collections.Generic;
using UnityEngine;

namespace Pelvato
{
	/// <summary> A mask over the rectangle _px, _py, _pw, _ph (plain stand-in: nothing is cut) </summary>
	public class Clipping : Obj
	{
		public float _px, _py, _pw, _ph;
		public static List<Obj> items = new List<Obj>();

		public void SetMesh()
		{
			x = _px;
			y = _py;
			transform.localScale = new Vector3(_pw, _ph, 1);
		}
		public static void AddItem(Obj obj) { items.Add(obj); }
	}
}
