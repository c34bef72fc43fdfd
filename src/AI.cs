/*
 * Drives one monster's behaviour each time Control is called. It first checks whether a walking
 * monster is stuck by comparing its position with the one from the previous call, and if so steers
 * it 90 degrees left or right. It then attacks the player when the player is in range, inside the
 * field of view and not behind a Block. Otherwise it either chases, roams on a timer while idle,
 * or drops a target that is more than 5 units away. checkBlock is shared with SetPCTarget, which
 * Invoke runs later to clear its lock.
 */
using UnityEngine;

/// <summary>
/// 몬스터 행동을 구성한다. 
/// </summary>
public class AI : MonoBehaviour	{

	public bool bBoss = false;
	public bool bRoam = false;
	
	/// <summary>
	/// A new random roam destination is picked only on calls where this timer's isNextFrame returns
	/// true and bRoam is set.
	/// </summary>
	private Timer aiTimer = new Timer( 10000 );
	public Monster body;
	private Vector3 basePosition;
	private Vector3 preVector;
	/// <summary>
	/// Accumulates stuck time while walking. -1 means SetPCTarget is pending, and Control does
	/// nothing until SetPCTarget resets the value to 0.
	/// </summary>
	private float checkBlock = 0f;

	/// <summary>
	/// 몬스터들을 멈추게 한다.
	/// </summary>
	public static void DisableAI()
	{
		foreach ( AI m in Stage.instance.GetComponentsInChildren<AI>() )
		{
			m.enabled = false;
		}
	}
	
	private void Start()
	{
		body = GetComponent<Monster> ();
		basePosition = transform.position;
	}

	private bool CheckPlayerShow()
	{
		//wall, window
		RaycastHit[] hits;
		// The ray stops at the player's distance, so only Blocks between the monster and the
		// player can hide the player.
		hits = Physics.RaycastAll( body.position, Player.instance.position - body.position, Vector3.Distance( Player.instance.position, body.position ) );
		
		foreach ( RaycastHit h in hits )
		{
			GameObject go = h.transform.gameObject;
			
			if ( go.GetComponent<Block>() )
				return false;
		}
		
		return true;
	}

	public void LinkMonster( bool bAttack )
	{
		if ( bAttack )
		{
			foreach ( Monster m in Stage.instance.GetComponentsInChildren<Monster>() )
			{
				if ( Vector3.Distance( transform.position, m.position ) < 1.7f )
					m.target = Player.instance;
			}
		}
		else
		{
			foreach ( Monster m in Stage.instance.GetComponentsInChildren<Monster>() )
			{
				if ( Vector3.Distance( transform.position, m.position ) < 0.7f )
					m.target = Player.instance;
			}
		}
	}

	/// <summary>
	/// 몬스터가 막히면 발동됨
	/// </summary>
	private void SetPCTarget()
	{
		body.target = Player.instance;
		checkBlock = 0f;
	}

	public void Control()
	{
		if ( checkBlock < 0f || Stage.instance.bLoadingDone == false )
			return;

		if ( body.state == Character.State.WALK && body.moveSpeed > 0 )
		{
			// Counts as stuck when the monster moved no more than 0.1 * smoothDeltaTime, for
			// example 0.002 units at a delta of 0.02.
			if ( Vector3.Distance( preVector, transform.position ) <= 0.1f * Time.smoothDeltaTime )
			{
				checkBlock += Time.smoothDeltaTime;
				if ( checkBlock > 0.1f )
				{
					if ( body.target == Player.instance )
					{
						// Blocks further stuck checks for 0.6 seconds, then re-targets the player.
						Invoke( "SetPCTarget", 0.6f );
						checkBlock = -1f;
					}
					else
					{
						checkBlock = 0f;
					}
					
					//turn
					if ( Util.Rate( 0.5f ) )
						body.SetDestination( body.transform.position + Quaternion.AngleAxis( -90, Vector3.up ) * body.transform.forward );
					else
						body.SetDestination( body.transform.position + Quaternion.AngleAxis( 90, Vector3.up ) * body.transform.forward );
				}
			}
			else
			{
				checkBlock = 0f;
			}

			preVector = transform.position;
		}
		else
		{
			checkBlock = 0f;
		}

		if ( Vector3.Distance( Player.instance.transform.position, transform.position ) < body.attackRange + body.size
		    && body.Angle( Player.instance ) < body.fov && CheckPlayerShow() )
		{
			// Skips re-triggering while an attack is already running.
			if ( body.state != Character.State.ATTACK )
			{
				body.target = Player.instance;
				body.DoAttack( 1f );
				body.StopWalk();
				LinkMonster( true );
			}
		}
		else if ( body.target == null )
		{
			float dist = Vector3.Distance( Player.instance.transform.position, transform.position );

			//추적
			if ( dist < body.size || ( dist < 4f && body.Angle( Player.instance ) < 95 ) )
			{
				RaycastHit hitInfo;
				// Sight is tested with a 7-unit ray. Any hit ends the call, even a non-player hit,
				// so roaming and regeneration are skipped.
				Physics.Raycast( body.position, Player.instance.position - body.position, out hitInfo, 7f );
				if ( hitInfo.collider != null )
				{
					Player pc = hitInfo.collider.GetComponent<Player>();

					if ( pc != null ) //PC 발견하면 추적
					{
						body.SetDestination( Player.instance.transform.position );
						LinkMonster( false );
						body.target = Player.instance;
					}

					return;
				}
			}

			if ( aiTimer.isNextFrame() && bRoam == true )
			{
				Vector3 pos = Quaternion.AngleAxis( Random.Range( 0f, 360f ), transform.up ) * transform.forward * Random.Range( 0.7f, 1.5f );
				body.SetDestination( body.position + pos );
			}

			if ( body.Distance( Player.instance ) > 5 )
				body.hpRate += Time.deltaTime * 0.2f;
		}
		else if ( body.Distance( Player.instance ) > 5 )
		{
			body.target = null;
			body.StopWalk();
			body.bShowing = false; //몬스터에게 보임 false
		}
		else
		{
			body.SetDestination( Player.instance.transform.position );
			body.target = Player.instance;
		}
	}
}
