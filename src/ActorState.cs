/// <summary>
/// 機体の状態（シールドと行動状態）。フロントエンドと AI が読む
/// </summary>
public class ActorState : CmnBase
{
	/// <summary>
	/// 行動状態（SoundTbl のボイス種別に合わせる）
	/// </summary>
	public enum STATE
	{
		NORMAL,		// 通常
		ATTACK,		// 攻撃中
		DAMAGE,		// 被ダメージ
		DOWN,		// ダウン
		DEAD,		// 撃墜
	}

	public float shield = 1000.0f;		// 残りシールド
	public float shieldMax = 1000.0f;	// 最大シールド
	public STATE state = STATE.NORMAL;	// 行動状態
	public float stateTime;				// 状態の残り時間（秒）

	public float shieldRate {
		get { return ( shieldMax > 0 ) ? shield / shieldMax : 0; }
	}

	public bool isDead {
		get { return shield <= 0; }
	}

	/// <summary>
	/// 状態を時間付きでセットする
	/// </summary>
	public void SetState( STATE _state, float _time ) {
		state = _state;
		stateTime = _time;
	}

	/// <summary>
	/// シールドを満タンにして通常状態へ
	/// </summary>
	public void SetReset() {
		shield = shieldMax;
		SetState( STATE.NORMAL, 0 );
	}
}
