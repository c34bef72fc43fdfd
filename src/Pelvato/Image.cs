/*
 * Make builds a GameObject with a mesh renderer, a fresh material and this component; SetTexture
 * puts the texture on that material and keeps it, so width and height are its pixel size times the
 * scale.
 */
using UnityEngine;

namespace Pelvato
{
	/// <summary> A textured quad; its size is the texture's times its scale </summary>
	public class Image : Obj
	{
		Texture2D tex;

		public static Image Make()
		{
			GameObject go = new GameObject("Image");
			go.AddComponent<MeshRenderer>().material = new Material();
			return go.AddComponent<Image>();
		}
		public void SetTexture(Texture2D t)
		{
			tex = t;
			GetComponent<Renderer>().material.mainTexture = t;
		}
		public void SetRotate(float deg) { transform.localRotation = Quaternion.Euler(0, 0, deg); }
		public override float width { get { return tex ? tex.width * transform.localScale.x : 0; } }
		public override float height { get { return tex ? tex.height * transform.localScale.y : 0; } }
	}
}
