using UnityEngine;
using Pelvato;

/// <summary>
/// A message with OK and Cancel (type 0) or OK only (type 1); claims all input while open.
/// </summary>
public class SimplePopup : Control
{
	int type;
	System.Action onOk, onCancel;

	public static SimplePopup Make(string text, int type, System.Action onOk, System.Action onCancel)
	{
		SimplePopup p = Load<SimplePopup>("Prefabs/UI/popup");
		p.GetChild<Text>("Text").text = text;
		p.type = type;
		p.onOk = onOk;
		p.onCancel = onCancel;
		return p;
	}

	public override void OnStart ()
	{
		CtrlButton ok = Wire("Ok", onOk);
		CtrlButton cancel = Wire("Cancel", onCancel);
		if(type == 1)
		{
			cancel.bHide = true;
			ok.x = 0;
		}
	}

	/// <summary>
	/// Each button runs its delegate, if any, and closes the popup.
	/// </summary>
	CtrlButton Wire(string name, System.Action cb)
	{
		CtrlButton btn = GetChild<CtrlButton>(name);
		btn.AddListener("OnRelease", delegate {
			if(cb != null)
				cb();
			Destroy(gameObject);
		});
		return btn;
	}

	public override bool OnKeyPress (KeyCode keycode)
	{
		return true;
	}

	public override bool IsBound (float _x, float _y)
	{
		return true;
	}
}
