using UnityEngine;
/// <summary>
/// Unity 컴포넌트를 할당하여 사용하는 Obj류의 베이스 객체입니다
/// </summary>
/// <typeparam name="T">컴포넌트 타입</typeparam>
public abstract class ObjGeneric<T> : Obj where T : Component
{
	T _t;
	protected ObjGeneric()
	{
	}
	/// <summary>
	/// 할당된 Unity 컴포넌트를 리턴합니다.
	/// 리턴되는 컴포넌트 타입은, 클래스 선언 시 명시한 타입과 같습니다.
	/// </summary>
	public T component
	{
		get { return _t; }
		set { _t = value; }
	}

	/// <summary>
	/// Caches the component of type T before OnAwake runs, then re-applies the stored anchor so
	/// subclasses see a ready component.
	/// </summary>
	public void Awake()
	{
		component = GetComponent<T>();
		anchor = __anchor;
		OnAwake();
	}
}
