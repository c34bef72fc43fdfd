using UnityEngine;
using Pelvato;

namespace FantasyWarrior
{
	/// <summary>
	/// The HUD: hp and mp gauges at the top left and the bag button.
	/// </summary>
	public class PlayerUI : Obj
	{
		public static PlayerUI a;
		MultiGauge hp, mp;

		public override void OnAwake ()
		{
			a = this;
			GetChild<CtrlButton>("Bag").AddListener("OnRelease", delegate {
				ItemManager.a.bShowEquip = !ItemManager.a.bShowEquip;
			});
		}

		/// <summary>
		/// Rebuilds the gauges for the player's current maxima.
		/// </summary>
		public void Init()
		{
			if(hp)
				Destroy(hp.gameObject);
			if(mp)
				Destroy(mp.gameObject);
			hp = MakeGauge("hp", Player.a.maxhp, delegate { return Player.a.hp; }, 0);
			mp = MakeGauge("mp", Player.a.maxmp, delegate { return Player.a.mp; }, 12);
		}

		MultiGauge MakeGauge(string name, float max, MultiGauge.DelegateGetValue get, float dy)
		{
			MultiGauge m = MultiGauge.Make("Prefabs/UI/" + name + "gauge", max, get);
			// The segments are its children, so they move with it.
			m.x = -g.hw + 10;
			m.y = g.hh - 10 - dy;
			AddChild(m);
			return m;
		}
	}
}
