/*
 * Shared message window whose text label and yes/no label are built as hidden children in Awake.
 * Callers call Open with a mode and text, then poll isOpen and isOk. LateUpdate reads decide,
 * cancel and the horizontal axis, and closes the window through SetAnswer, which records the
 * answer before Close. MESSAGE mode has no input case, so only an explicit Close ends it.
 */
using UnityEngine;

/// <summary>
/// 共通メッセージウィンドウ
/// </summary>
public class CmnWindow : MonoSingleton<CmnWindow>
{
	public enum MODE
	{
		MESSAGE,		// Close() まで表示
		CONFIRMATION,	// 決定で閉じる
		SELECT,			// はい／いいえ
		CANCEL,			// キャンセルか Close() で閉じる
	}

	private readonly float AXIS_MARGIN = 0.7f;

	private MODE		m_mode;
	private bool		m_isOpen;
	private bool		m_isOk;
	private int			m_cursor;		// 0:はい 1:いいえ
	private int			m_openFrame;
	private float		m_axisHis;
	private UILabel		m_text;
	private UILabel		m_select;

	public bool isOpen { get { return m_isOpen; } }
	public bool isOk { get { return m_isOk; } }

	private new void Awake()
	{
		base.Awake();
		m_text = CreateLabel( "CmnWindowText" );
		m_select = CreateLabel( "CmnWindowSelect" );
	}

	public void Open( MODE _mode, string _text )
	{
		m_mode = _mode;
		m_isOpen = true;
		// isOk becomes true only through a decide in CONFIRMATION, or a decide in SELECT with the
		// cursor on はい.
		m_isOk = false;
		m_cursor = 0;
		m_openFrame = Time.frameCount;
		// Seeding the history with the current stick position keeps a stick already held right at
		// opening from counting as a fresh push.
		m_axisHis = Input.GetAxisRaw( "Horizontal" );
		// [br] markers in the text become line breaks.
		m_text.text = _text.Replace( "[br]", "\n" );
		m_text.gameObject.SetActive( true );
		m_select.gameObject.SetActive( m_mode == MODE.SELECT );
		SetSelectText();
	}

	public void Close()
	{
		m_isOpen = false;
		m_text.gameObject.SetActive( false );
		m_select.gameObject.SetActive( false );
	}

	// 全員の Update の後で読む: 閉じたフレームに他の画面が同じキーを受けない
	private void LateUpdate()
	{
		// 開いたフレームのキーは開いた側のもの
		if( !m_isOpen || m_openFrame == Time.frameCount ) {
			return;
		}
		bool isDecide = CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE );
		bool isCancel = CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL );
		switch( m_mode ) {
		case MODE.CONFIRMATION:
			if( isDecide ) {
				SetAnswer( true );
			}
			break;
		case MODE.SELECT:
			UpdateCursor();
			if( isDecide ) {
				SetAnswer( m_cursor == 0 );
			} else if( isCancel ) {
				SetAnswer( false );
			}
			break;
		case MODE.CANCEL:
			if( isCancel ) {
				SetAnswer( false );
			}
			break;
		}
	}

	private void UpdateCursor()
	{
		float axis = Input.GetAxisRaw( "Horizontal" );
		// Only a crossing of the 0.7 margin moves the cursor. For example, an axis of 0.2 last
		// frame and 0.9 now selects いいえ (1), and holding 0.9 on the next frame changes nothing.
		if( axis > AXIS_MARGIN && m_axisHis <= AXIS_MARGIN ) {
			m_cursor = 1;
		}
		if( axis < -AXIS_MARGIN && m_axisHis >= -AXIS_MARGIN ) {
			m_cursor = 0;
		}
		m_axisHis = axis;
		SetSelectText();
	}

	private void SetAnswer( bool _isOk )
	{
		m_isOk = _isOk;
		Close();
	}

	private void SetSelectText()
	{
		m_select.text = ( m_cursor == 0 ) ? "> はい   いいえ" : "  はい > いいえ";
	}

	private UILabel CreateLabel( string _name )
	{
		GameObject go = new GameObject( _name );
		go.transform.parent = transform;
		UILabel label = go.AddComponent<UILabel>();
		// Labels start hidden; Open activates them as the mode needs.
		go.SetActive( false );
		return label;
	}
}
