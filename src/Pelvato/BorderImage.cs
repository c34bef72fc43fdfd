namespace Pelvato
{
	/// <summary> A frame whose size is set by SetMeshScale </summary>
	public class BorderImage : Obj
	{
		float w, h;

		public void SetMeshScale(float _w, float _h)
		{
			w = _w;
			h = _h;
		}
		public override float width { get { return w; } }
		public override float height { get { return h; } }
	}
}
