/*
 * Each frame copies the remaining time and both shields into the display; win marks change only
 * when SetWinNum is called.
 */
using UnityEngine;

/// <summary>
/// 対戦中の表示：残り時間、両機のシールド、勝ち数
/// </summary>
public class BattleFrontend : CmnBase
{
	public static readonly string WIN_ON_SPR = "BattleFrontWinOn";		// 勝ち数の印（勝ち）
	public static readonly string WIN_OFF_SPR = "BattleFrontWinOff";	// 勝ち数の印（まだ）

	public int remainTime;
	public BattleSeqResult.RESULT result;
	public ActorState myselfState;
	public ActorState enemyState;

	public UILabel m_labelTime;					// 残り時間
	public UISprite[] m_sprTime;				// 残り時間の数字（十の位、一の位）
	public UILabel m_labelShieldMyself;			// 自分のシールド
	public UILabel m_labelShieldEnemy;			// 相手のシールド
	public UISprite[] m_sprWinMyself;			// 自分の勝ち数の印
	public UISprite[] m_sprWinEnemy;			// 相手の勝ち数の印

	void Update() {
		m_labelTime.text = remainTime.ToString();
		// Two digit sprites: 47 shows 4 and 7, and 123 shows only its last two digits, 2 and 3.
		m_sprTime[ 0 ].spriteName = BattleTbl.fontNumSprHead + ( remainTime / 10 ) % 10;
		m_sprTime[ 1 ].spriteName = BattleTbl.fontNumSprHead + remainTime % 10;
		m_labelShieldMyself.text = GetShieldText( myselfState );
		m_labelShieldEnemy.text = GetShieldText( enemyState );
	}

	static string GetShieldText( ActorState _state ) {
		// Rounding up shows any shield left as at least 1%: a rate of 0.004 shows 1%. With no
		// state it shows 0%.
		int rate = ( _state != null ) ? Mathf.CeilToInt( _state.shieldRate * 100 ) : 0;
		return "Shield " + rate + "%";
	}

	public void SetWinNum( int _myself, int _enemy, int _max ) {
		SetWinMark( m_sprWinMyself, _myself, _max );
		SetWinMark( m_sprWinEnemy, _enemy, _max );
	}

	static void SetWinMark( UISprite[] _sprList, int _num, int _max ) {
		for( int ii=0; ii<_sprList.Length; ii++ ) {
			// Marks past _max are hidden and the first _num show as won: with max 2 and won 1,
			// three sprites give on, off, hidden.
			_sprList[ ii ].gameObject.SetActive( ii < _max );
			_sprList[ ii ].spriteName = ( ii < _num ) ? WIN_ON_SPR : WIN_OFF_SPR;
		}
	}

	public void Reset() {
		result = BattleSeqResult.RESULT.NO;
	}
}
