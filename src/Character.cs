using UnityEngine;

/// <summary> A body that walks and fights on the stage. Defaults are a monster's. </summary>
public class Character : Attackable
{
	public enum State { IDLE, WALK, ATTACK }
	public State state = State.IDLE;
	public float hp = 2, moveSpeed = 1.5f, attackRange = 0.6f, size = 0.4f, fov = 60;
	public float mindam = 0.5f, maxdam = 1, attackSpeed = 1;
	public Attackable target;
	public bool bShowing;
	Vector3 dest;

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public virtual float maxhp
	{
		get { return 2; }
	}

	public float hpRate
	{
		get { return Mathf.Min(1, hp / maxhp); }
		set { hp = Mathf.Min(1, value) * maxhp; }
	}

	/// <summary> Distance at which an attack starts and lands. </summary>
	protected virtual float reach
	{
		get { return attackRange + size; }
	}

	public void SetDestination(Vector3 p)
	{
		dest = p;
		dest.y = position.y;
		state = State.WALK;
	}

	/// <summary> Stops walking; an attack under way goes on. </summary>
	public void StopWalk()
	{
		if (state == State.WALK)
			state = State.IDLE;
	}

	/// <summary> One attack at a time: a new one replaces the pending hit. </summary>
	public void DoAttack(float delay)
	{
		CancelInvoke();
		state = State.ATTACK;
		if (target)
			Face(target.transform.position - position);
		Invoke("Hit", delay);
	}

	protected void Hit()
	{
		if (target && Distance(target) <= reach)
			target.AttackedBy(this);
		state = State.IDLE;
	}

	void Face(Vector3 dir)
	{
		dir.y = 0;
		if (dir.magnitude > 0.001f)
			transform.rotation = Quaternion.LookRotation(dir);
	}

	public float Angle(Attackable other)
	{
		return Vector3.Angle(transform.forward, other.transform.position - position);
	}

	public float Distance(Attackable other)
	{
		return Vector3.Distance(position, other.transform.position);
	}

	public override bool AttackedBy(Character attacker, Projectile projectile = null)
	{
		if (hp > 0 && (hp -= Random.Range(attacker.mindam, attacker.maxdam)) <= 0)
			Die();
		return true;
	}

	protected virtual void Die()
	{
	}

	/// <summary> Walks toward the destination; a wall or shop tile ahead stops it (still WALK). </summary>
	protected virtual void Update()
	{
		if (state != State.WALK)
			return;
		Vector3 d = dest - position;
		d.y = 0;
		float step = moveSpeed * Time.deltaTime;
		bool arrive = d.magnitude <= step;
		Vector3 next = arrive ? dest : position + d.normalized * step;
		Face(d);
		int t = Stage.a ? Stage.a.GetTile(Mathf.RoundToInt(next.x), Mathf.RoundToInt(next.z)) : 1;
		if (t == 0 || t == 6)
			return;
		position = next;
		if (arrive)
			state = State.IDLE;
	}
}
