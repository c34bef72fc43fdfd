using UnityEngine;

public class Obj3D : Obj
{
	public Obj3D()
	{
	}

	/// <summary> X축 위치를 리턴합니다. </summary>
	public override float x
	{
		get { return transform.position.x; }
		set
		{
			// Position is a struct copy, so the whole vector is read, changed and written back;
			// assigning only one axis would not move the transform.
			_vector3 = transform.position;
			_vector3.x = value;
			transform.position = _vector3;
		}
	}

	/// <summary> Y축 위치를 리턴합니다 </summary>
	public override float y
	{
		get { return transform.position.y; }
		set
		{
			_vector3 = transform.position;
			_vector3.y = value;
			transform.position = _vector3;
		}
	}
}
