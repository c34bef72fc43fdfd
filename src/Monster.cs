/// <summary> A monster driven by its AI. </summary>
public class Monster : Character
{
	protected override void Update()
	{
		base.Update();
		AI ai = GetComponent<AI>();
		if (ai && ai.enabled)
			ai.Control();
	}

	protected override void Die()
	{
		Player.a.AddXP(1);
		Destroy(gameObject);
	}
}
