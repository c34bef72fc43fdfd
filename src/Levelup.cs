/*
 * A level-up dialog that offers three bonuses: the class's two prime attributes and a third
 * attribute chosen from the player's level. Each button opens a popup with the bonus text, and
 * confirming it applies the bonus, raises the level, saves and closes the dialog.
 */
using UnityEngine;

using Pelvato;
using FantasyWarrior;

public class Levelup : Control
{
	private int selectItem = 0;
	
	LevelupBonus[] bonus = new LevelupBonus[3];
	
	/// <summary>
	/// The type value selects both the row in the res-levelup CSV and the case in AddBonus; the
	/// title and text come from columns lang*2 and lang*2+1.
	/// </summary>
	private class LevelupBonus
	{
		private const int ATTRIBUTE = 0;
		private const int SKILL = 1;
		
		private int type = 0;
		
		public string titlestr;
		public string text;
		
		public LevelupBonus(int _t)
		{
			type = _t;
			
			string[] param = CSVReader.GetRowData("res-levelup", type);
			
			titlestr = param[Res.lang * 2 + 0];
			text = param[Res.lang * 2 + 1];
		}
		
		/// <summary>
		/// Types 0 to 4 raise one raw attribute by one. Excess xp carries over, and the new maxxp
		/// equals the new level: level 4, xp 6, maxxp 4 becomes level 5, xp 2, maxxp 5.
		/// </summary>
		public void AddBonus()
		{
			switch(type)
			{
			case 0:
				Player.a.strength = Player.a.getRawData("strength") + 1;
				break;
			case 1:
				Player.a.agility = Player.a.getRawData("agility") + 1;
				break;
			case 2:
				Player.a.intellect = Player.a.getRawData("intellect") + 1;
				break;
			case 3:
				Player.a.vitality = Player.a.getRawData("vitality") + 1;
				break;
			case 4:
				Player.a.willpower = Player.a.getRawData("willpower") + 1;
				break;
			}
			Player.a.level ++;
			Player.a.xp -= Player.a.maxxp;
			Player.a.maxxp = Player.a.level;
			
			Player.a.hp += Player.classHPBonus;
			Player.a.mp += Player.classMPBonus;
			
			PlayerUI.a.Init();

			if(Player.GetGameSetup("maxlevel").AsInt < Player.a.level)
				Player.SetGameSetup("maxlevel", Player.a.level);
			
			Player.SaveGameData();
		}
	}
	
	public static void Make()
	{
		Obj.Load("Prefabs/UI/levelup");
	}
	
	public override void OnStart ()
	{
		Text text = GetChild<Text>("Text");
		
		text.text = Res.GetString(13);
		
		for(int i = 0; i < 3; i++)
		{
			if(i == 0)
				bonus[i] = new LevelupBonus(Player.classPrimeAttri[0]);
			else if(i == 1)
				bonus[i] = new LevelupBonus(Player.classPrimeAttri[1]);
			else
			{
				int bonusType = -1;
				// Steps over the prime attributes and takes the (level % 3 + 1)th remaining type.
				// For example, with primes 0 and 1 at level 4, bonusType moves to 2 and then 3.
				for(int cnt = 0; cnt <= Player.a.level % 3; cnt++)
				{
					bonusType++;
					while(bonusType == Player.classPrimeAttri[0] || bonusType == Player.classPrimeAttri[1])
						bonusType++;
				}
				bonus[i] = new LevelupBonus(bonusType);
			}

			CtrlButton btn = GetChild<CtrlButton>("btn" + i);
			text = btn.GetChild<Text>("Text");
			
			text.text = bonus[i].titlestr;
			
			btn.AddListener("OnRelease", delegate {
				// The index comes from the button name, so "btn2" gives 2. The loop variable i
				// cannot be used here, because the delegate would read it after the loop has
				// finished.
				selectItem = int.Parse(eventObject.name.Substring(3));
				SimplePopup.Make(bonus[selectItem].text, 0, delegate {
					bonus[selectItem].AddBonus();
					Destroy(gameObject);
				}, null);
			});
		}
		AddTween(new TweenPop(0.5f));
	}

	/// <summary>
	/// Returning true for every key, and for every point in IsBound, makes the dialog claim all
	/// input while it is open.
	/// </summary>
	public override bool OnKeyPress (KeyCode keycode)
	{
		return true;
	}

	public override bool IsBound (float _x, float _y)
	{
		return true;
	}
}
