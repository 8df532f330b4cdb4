/*
 * Runs one actor in fixed 1/60 s steps. Exec picks this frame's input by inputType, then counts
 * down the attack cooldown and the timed state. Only while awake and in NORMAL or ATTACK does it
 * move and attack. Attack changes the opponent directly through enemyState: it lowers the shield,
 * sets the state and timer, and plays voices on each side's channel, userId minus one. SetReady
 * must come before play so the spec and shield maximum match the body; SetReset puts the actor
 * back at its start transform with a full shield.
 */
using UnityEngine;

/// <summary>
/// 機体の制御：入力を求め、入力と性能で動き、届いた攻撃で相手のシールドを削る
/// </summary>
public class ActorController : CmnBase
{
	private readonly float FRAME_TIME = 1.0f / 60.0f;	// 1フレームの時間（リプレイで同じ動きになるよう固定）
	private readonly float ATTACK_TIME = 0.2f;			// 攻撃の硬直
	private readonly float DAMAGE_TIME = 0.3f;			// 被ダメージの硬直
	private readonly float DOWN_TIME = 1.0f;			// ダウンの時間（この間は攻撃が当たらない）
	private readonly float HEAVY_RATE = 1.5f;			// 中攻撃のダメージ倍率
	private readonly float DASH_RATE = 2.0f;			// ダッシュの速度倍率
	private readonly float RISE_MAX = 10.0f;			// 上昇できる高さ
	private readonly float BODY_LENGTH = 2.0f;			// これより相手に近づけない
	private readonly float PINCH_RATE = 0.3f;			// ピンチとみなすシールドの割合
	private readonly float AI_ATK_RATE = 0.2f;			// AI が攻撃できるフレームに攻撃する確率

	public int userId;
	public ActorInput.TYPE inputType;
	public ActorSpec.TYPE actorType;
	public int winNum;
	public ActorController enemyController;
	public ActorState enemyState;
	public Texture cubemap;
	public Vector3 beginPosition;
	public Vector3 beginRotation;
	public ActorInput input = new ActorInput();	// この フレームの入力

	private ActorSpec m_spec = CmnSpec.GetInstance().GetActorSpec( ActorSpec.TYPE.NO );
	private ActorState m_state;
	private bool m_isSleep = true;		// 入力に従わない
	private float m_atkTime;			// 次の攻撃までの時間
	private ActorInput m_replayFrame;	// リプレイの このフレームの入力

	public bool isDead { get { return state.isDead; } }
	public float shieldRate { get { return state.shieldRate; } }

	private ActorState state {
		get {
			if( m_state == null ) {
				m_state = GetComponent<ActorState>();
			}
			return m_state;
		}
	}

	public void SetReady( ActorSpec.TYPE _type ) {
		actorType = _type;
		m_spec = CmnSpec.GetInstance().GetActorSpec( _type );
		// shieldMax is set first so the reset that follows fills the shield to the new body's
		// maximum.
		state.shieldMax = m_spec.shieldMax;
		state.SetReset();
	}

	public void SetReset() {
		transform.localPosition = beginPosition;
		transform.localEulerAngles = beginRotation;
		state.SetReset();
		m_atkTime = 0;
		ResetInput();
	}

	public void SetBegin() {
		m_isSleep = false;
	}

	public void SetSleep() {
		m_isSleep = true;
	}

	public void SetWin() {
		m_isSleep = true;
		SoundManager.GetInstance().PlayVoice( actorType, SoundTbl.VOICE_TYPE.SE_WIN, userId - 1 );
		if( animation != null ) {
			animation.Play( "Win" );
		}
	}

	public void ResetInput() {
		input = new ActorInput();
	}

	public void SetReplay( ActorInput _frame ) {
		m_replayFrame = _frame;
	}

	/// <summary>
	/// 1フレームの処理
	/// </summary>
	public void Exec() {
		// A sleeping actor gets neutral input every frame, so whatever is read from it is idle.
		if( m_isSleep ) {
			ResetInput();
		} else {
			switch( inputType ) {
				case ActorInput.TYPE.USER:		SetUserInput();		break;
				case ActorInput.TYPE.AI:		SetAiInput();		break;
				// Replay input is cloned so Move and Attack never touch the stored frame; with no
				// frame the actor idles.
				case ActorInput.TYPE.REPLAY:	input = ( m_replayFrame != null ) ? m_replayFrame.Clone() : new ActorInput();	break;
				case ActorInput.TYPE.DEBUG:		break;
				case ActorInput.TYPE.NO:		break;		// 外からセットされた入力（ネットワークの相手）
			}
		}

		ActorState st = state;
		// The cooldown runs down even while asleep or stunned and may go below zero; an attack is
		// allowed at zero or less.
		m_atkTime -= FRAME_TIME;
		if( st.stateTime > 0 ) {
			st.stateTime -= FRAME_TIME;
			// A timed state falls back to NORMAL when its time runs out, except DEAD. DAMAGE at
			// 0.3 s lasts about 18 Exec calls, and a state set with time 0 never counts down.
			if( st.stateTime <= 0 && st.state != ActorState.STATE.DEAD ) {
				st.SetState( ActorState.STATE.NORMAL, 0 );
			}
		}
		if( m_isSleep || ( st.state != ActorState.STATE.NORMAL && st.state != ActorState.STATE.ATTACK ) ) {
			return;
		}
		Move();
		Attack();
	}

	//-------------------------------------------------------------------------

	void SetUserInput() {
		input.horizontal = Input.GetAxis( "Horizontal" );
		input.vertical = Input.GetAxis( "Vertical" );
		input.rise = CmnInput.GetButton( CmnInput.BUTTON.VERTICAL );
		input.sp = CmnInput.GetButton( CmnInput.BUTTON.SP );
		input.atkL = CmnInput.GetButton( CmnInput.BUTTON.ATK_L );
		input.atkR = CmnInput.GetButton( CmnInput.BUTTON.ATK_R );
		input.atkC = CmnInput.GetButton( CmnInput.BUTTON.ATK_C );
	}

	/// <summary>
	/// AI：相手へ向いて近づき、届けば攻撃する
	/// </summary>
	void SetAiInput() {
		if( enemyState == null ) {
			return;
		}
		Vector3 dir = enemyState.transform.position - transform.position;
		// Signed angle from the facing to the enemy, -180 to 180 degrees; Atan2(x, z) gives the
		// yaw that points along dir.
		float angle = Mathf.DeltaAngle( transform.localEulerAngles.y, Mathf.Atan2( dir.x, dir.z ) * Mathf.Rad2Deg );
		float length = dir.magnitude;
		// Turning is proportional and saturates at 20 degrees: an angle of 10 gives 0.5.
		input.horizontal = Mathf.Clamp( angle / 20.0f, -1.0f, 1.0f );
		// Closes in only beyond 80% of reach and within 45 degrees: with reach 4 that means
		// farther than 3.2. It dashes beyond closedLength.
		if( ( length > m_spec.atkRange * 0.8f ) && ( Mathf.Abs( angle ) < 45.0f ) ) {
			input.vertical = 1.0f;
			input.sp = ( length > m_spec.closedLength );
		}
		// Attacks with a 20% chance per frame, and only when the cooldown is over, the enemy is
		// within reach and 30 degrees, and the enemy is not downed.
		if( ( m_atkTime <= 0 ) && ( length <= m_spec.atkRange ) && ( Mathf.Abs( angle ) < 30.0f ) &&
			( enemyState.state != ActorState.STATE.DOWN ) && ( Random.value < AI_ATK_RATE ) ) {
			// Range(0, 4) returns 0 to 3, so the left attack is picked half the time and right and
			// center a quarter each.
			switch( Random.Range( 0, 4 ) ) {
				case 0:		input.atkR = true;	break;
				case 1:		input.atkC = true;	break;
				default:	input.atkL = true;	break;
			}
		}
	}

	void Move() {
		// Full turn input at 120 degrees per second turns 2 degrees per frame.
		float yaw = transform.localEulerAngles.y + input.horizontal * m_spec.turnSpeed * FRAME_TIME;
		transform.localEulerAngles = new Vector3( 0, yaw, 0 );
		// At speed 8 a step is about 0.133, or 0.267 while dashing; rising and sinking use the
		// same step.
		float speed = m_spec.speed * ( input.sp ? DASH_RATE : 1.0f ) * FRAME_TIME;
		Vector3 pos = transform.localPosition + transform.forward * ( input.vertical * speed );
		// 相手をすり抜けない
		if( enemyState != null ) {
			float length = Vector3.Distance( pos, enemyState.transform.position );
			// A step is refused only if it ends within BODY_LENGTH and brings the actor nearer;
			// backing away is allowed, and height still changes below.
			if( ( length < BODY_LENGTH ) && ( length < Vector3.Distance( transform.position, enemyState.transform.position ) ) ) {
				pos = transform.localPosition;
			}
		}
		if( input.rise ) {
			pos.y = Mathf.Min( pos.y + speed, beginPosition.y + RISE_MAX );
		} else {
			pos.y = Mathf.Max( pos.y - speed, beginPosition.y );
		}
		transform.localPosition = pos;
	}

	void Attack() {
		if( ( m_atkTime > 0 ) || !( input.atkL || input.atkR || input.atkC ) ) {
			return;
		}
		// A center press makes the attack heavy even with other buttons held.
		bool isHeavy = input.atkC;
		// Cooldown, ATTACK state and voice apply even when the attack then misses.
		m_atkTime = m_spec.atkInterval;
		state.SetState( ActorState.STATE.ATTACK, ATTACK_TIME );
		SoundManager.GetInstance().PlayVoice( actorType, isHeavy ? SoundTbl.VOICE_TYPE.ATK_L : SoundTbl.VOICE_TYPE.ATK_S, userId - 1 );

		// 届かない、ダウン中、撃墜済みなら外れ
		if( ( enemyState == null ) || enemyState.isDead || ( enemyState.state == ActorState.STATE.DOWN ) ||
			( Vector3.Distance( transform.position, enemyState.transform.position ) > m_spec.atkRange ) ) {
			return;
		}
		float rateHis = enemyState.shieldRate;
		// A shield of 1000 loses 80 to a normal hit or 120 to a heavy one, and never goes below 0.
		enemyState.shield = Mathf.Max( enemyState.shield - m_spec.atkDamage * ( isHeavy ? HEAVY_RATE : 1.0f ), 0 );
		SoundTbl.VOICE_TYPE voice;
		if( enemyState.isDead ) {
			enemyState.SetState( ActorState.STATE.DEAD, 0 );
			voice = SoundTbl.VOICE_TYPE.DEAD;
		} else {
			enemyState.SetState( isHeavy ? ActorState.STATE.DOWN : ActorState.STATE.DAMAGE, isHeavy ? DOWN_TIME : DAMAGE_TIME );
			voice = isHeavy ? SoundTbl.VOICE_TYPE.DOWN : SoundTbl.VOICE_TYPE.DMG;
			// PINCH replaces the hit voice only on the hit that crosses 30%: 350 of 1000 minus 80
			// leaves 270, so the rate goes from 0.35 to 0.27.
			if( ( rateHis > PINCH_RATE ) && ( enemyState.shieldRate <= PINCH_RATE ) ) {
				voice = SoundTbl.VOICE_TYPE.PINCH;
			}
		}
		if( enemyController != null ) {
			SoundManager.GetInstance().PlayVoice( enemyController.actorType, voice, enemyController.userId - 1 );
		}
	}
}
