/*
 * Replay picker. On each enable it lists the replay files in BattleReplay.folder, newest first,
 * and shows them ten lines per page. Cancel sets both isReturn and isEnd. Decide stores the chosen
 * file name in CmnConfig.replayFileName and sets only isEnd. After isEnd, Update ignores input
 * until the object is enabled again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

/// <summary>
/// リプレイ選択メニュー
/// </summary>
public class MenuReplay : MenuBase
{
	public UILabel m_labelList;					// リプレイの一覧

	private readonly int LINE_MAX = 10;			// 一度に出す行数

	private string[] m_fileList = new string[0];	// 新しい順のファイル名
	private int m_cursor;
	private bool m_isEnd;
	private bool m_isReturn;

	public bool isEnd { get { return m_isEnd; } }
	public bool isReturn { get { return m_isReturn; } }

	private void Awake()
	{
		// 上で上の行へ
		SetReverse( true );
	}

	private void OnEnable()
	{
		OnEnableBase();
		m_fileList = new string[0];
		if( Directory.Exists( BattleReplay.folder ) ) {
			// The pattern is "*" plus the extension; the full paths are cut to bare file names
			// below, so only names reach CmnConfig.
			m_fileList = Directory.GetFiles( BattleReplay.folder, "*" + BattleReplay.FILE_EXT );
			for( int ii=0; ii<m_fileList.Length; ii++ ) {
				m_fileList[ ii ] = Path.GetFileName( m_fileList[ ii ] );
			}
			// 名前が日時から始まるので、名前の逆順が新しい順
			Array.Sort( m_fileList, StringComparer.Ordinal );
			// Ordinal order compares character codes, so reversing it puts the latest leading date
			// first.
			Array.Reverse( m_fileList );
		}
		m_cursor = 0;
		m_isEnd = false;
		m_isReturn = false;
		SetLabel();
	}

	private void Update()
	{
		UpdateBase();
		if( m_isEnd ) {
			return;
		}
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) ) {
			m_isReturn = true;
			m_isEnd = true;
			return;
		}
		// ファイルがなければ決定も移動もしない
		if( m_fileList.Length == 0 ) {
			// Cancel is still handled above, so an empty list can be left.
			return;
		}
		if( CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) ) {
			CmnConfig.GetInstance().replayFileName = m_fileList[ m_cursor ];
			m_isEnd = true;
			return;
		}
		int cursor = m_cursor;
		UpdateMenu( ref m_cursor, m_fileList.Length );
		if( cursor != m_cursor ) {
			SetLabel();
		}
	}

	/// <summary>
	/// カーソルのあるページの一覧を出す
	/// </summary>
	private void SetLabel()
	{
		if( m_fileList.Length == 0 ) {
			m_labelList.text = "リプレイがありません";
			return;
		}
		StringBuilder sb = new StringBuilder();
		// Page start: cursor 23 gives top 20, showing rows 20 to 29.
		int top = ( m_cursor / LINE_MAX ) * LINE_MAX;
		// The last page stops at the end of the list.
		for( int ii=top; ii<m_fileList.Length && ii<top + LINE_MAX; ii++ ) {
			sb.Append( ( ii == m_cursor ) ? "> " : "  " );
			sb.Append( Path.GetFileNameWithoutExtension( m_fileList[ ii ] ) );
			sb.Append( "\n" );
		}
		m_labelList.text = sb.ToString();
	}
}
