using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MenuInputSerial : CmnBase
{
	public GameObject			m_goFrame;
	public List<UILabel>		m_labelList;
	public GameObject			m_goBtn;
	public GameObject			m_goConnect;
	
	/// <summary>
	/// Pairs a Unity key name with the character appended to the serial when that key is pressed.
	/// </summary>
	private class KEY_DATA
	{
		public string	key;
		public string	value;
		
		public KEY_DATA( string _key, string _value )
		{
			key = _key;
			value = _value;
		}
	};
	
	/// <summary>
	/// 16 characters split into groups of 4 give 4 groups. These match the four labels in
	/// m_labelList and the form fields pksl1 to pksl4.
	/// </summary>
	private readonly int		SERIAL_CODE_SPLIT = 4;
	private readonly int		SERIAL_CODE_MAX = 16;
	/// <summary>
	/// Seconds between toggles of the blinking caret shown after the typed text.
	/// </summary>
	private readonly float		BRING_SPAN = 0.5f;
	private readonly string		SERIAL_SERVER_URL = "http://203.0.113.10:8080/ISAuthServer/auth/authenticationRegister";
	/// <summary>
	/// Seconds WAIT_RES waits, summed from CmnBase.GetDeltaTime, before treating the request as
	/// failed.
	/// </summary>
	private readonly float		TIME_OUT = 30.0f;
	
	private string										m_serial;
	public string serial
	{
		get { return m_serial; }
	}
	
	private List<KEY_DATA>								m_keyList;
	
	private float										m_bringTime;
	private bool										m_isBring;
	
	private STEP										m_step;
	private STEP										m_stepHis;
	private float										m_stepTime;
	
	private float										m_requestTime;
	
	private enum STEP
	{
		NO = 0,
		INIT,
		INPUT,
		WAIT_RES,
		SUCCESS,
		ERROR,
		INVALID,
		END,
		MAX
	};
	
	/// <summary>
	/// Also true when the frame was never shown, as when a saved serial is verified without input.
	/// </summary>
	public bool isEnd
	{
		get
		{
			return ( m_step == STEP.END && 
					( !m_goFrame.activeSelf || !m_goFrame.animation.isPlaying ) );
		}
	}
	
	void Awake()
	{
		m_keyList = new List<KEY_DATA>();
		
		// Letter keys a to z append upper case A to Z. The digit calls register the top-row keys 0
		// to 9 and the keypad keys named [0] to [9], both appending the digit.
		GenerateKey( 'a', 'A', 26 );
		GenerateKey( '0', '0', 10 );
		GenerateKey( '0', '0', 10, "[", "]" );
		
		m_serial = string.Empty;
		
		m_step = STEP.INIT;
		m_goFrame.SetActive( false );
		m_goBtn.SetActive( false );
		m_goConnect.SetActive( false );
	}
	
	void Update()
	{
		// m_stepHis starts at its default NO, so the first Update runs the INIT entry and loads
		// the saved serial.
		if( m_step != m_stepHis )
		{
			switch( m_step )
			{
				case STEP.INIT:
					m_serial = MonoSingleton<CmnConfig>.GetInstance().playerSetting.serial;
					break;
				
				case STEP.INPUT:
					m_goFrame.SetActive( true );
					m_goFrame.animation.Play( "MenuFrameScaleYOpen" );
					break;
				
				case STEP.WAIT_RES:
					m_goBtn.SetActive( false );
					m_goConnect.SetActive( true );
					StartCoroutine( RequestServer() );
					break;
				
				case STEP.SUCCESS:
					MonoSingleton<CmnConfig>.GetInstance().playerSetting.serial = m_serial;
					break;
				
				case STEP.ERROR:
					// Each failed or timed-out request counts one more local-mode start; a valid
					// serial resets the count to 0.
					MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode++;
					Log.Info( "LocalMode :" + MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode );
					break;
				
				case STEP.END:
					if( m_goFrame.activeSelf )
					{
						m_goFrame.animation.Play( "MenuFrameScaleYClose" );
					}
					// Saving on END keeps the verified serial and the local-mode count.
					MonoSingleton<CmnConfig>.GetInstance().Save();
					break;
			}
			
			m_stepHis = m_step;
			m_stepTime = 0.0f;
		}
		
		switch( m_step )
		{
			case STEP.INIT:
				// A saved full-length serial is checked again at once, without showing the input
				// frame.
				if( m_serial.Length == SERIAL_CODE_MAX )
				{
					m_step = STEP.WAIT_RES;
				}
				else
				{
					m_step = STEP.INPUT;
				}
				break;
				
			case STEP.INPUT:
				UpdateInput();
				break;
				
			case STEP.WAIT_RES:
				// RequestServer resets m_requestTime to 0 when it starts.
				m_requestTime += CmnBase.GetDeltaTime();
				
				if( m_requestTime > TIME_OUT )
				{
					m_goConnect.SetActive( false );
					MonoSingleton<CmnWindow>.GetInstance().Open( 
						CmnWindow.MODE.CONFIRMATION, "サーバーに接続できません。" );
					m_step = STEP.ERROR;
				}
				break;
				
			case STEP.SUCCESS:
				if( !MonoSingleton<CmnWindow>.GetInstance().isOpen )
				{
					m_step = STEP.END;
				}
				break;
				
			case STEP.ERROR:
				if( !MonoSingleton<CmnWindow>.GetInstance().isOpen )
				{
					// Past the limit, the player must enter the serial again through INVALID;
					// otherwise play continues in local mode.
					if( MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode > CmnConfig.LOCAL_MODE_MAX )
					{
						MonoSingleton<CmnWindow>.GetInstance().Open( CmnWindow.MODE.CONFIRMATION, 
							"ローカルモード起動回数限界を超えました。[br]シリアルを確認してください。" );
						m_step = STEP.INVALID;
					}
					else
					{
						m_step = STEP.END;
					}
				}
				break;
				
			case STEP.INVALID:
				if( !MonoSingleton<CmnWindow>.GetInstance().isOpen )
				{
					// Clearing the serial returns the player to an empty input frame.
					m_step = STEP.INPUT;
					m_serial = string.Empty;
				}
				break;
		}
		
		m_stepTime += CmnBase.GetDeltaTime();
	}
	
	/// <summary>
	/// 入力処理
	/// </summary>
	private void UpdateInput()
	{
		// 1文字入力
		for( int i = 0; i < m_keyList.Count; i++ )
		{
			// Each registered key pressed this frame appends its character while fewer than 16 are
			// typed.
			if( Input.GetKeyDown( m_keyList[i].key ) && m_serial.Length < SERIAL_CODE_MAX )
			{
				m_serial += m_keyList[i].value;
				SoundManager.GetInstance().PlaySe( "se_serial_input_01" );
			}
		}
		// Back Space
		if( Input.GetKeyDown( "backspace" ) || Input.GetKeyDown( "delete" ) )
		{
			if( m_serial.Length > 0 )
			{
				m_serial = m_serial.Substring( 0, m_serial.Length - 1 );
				SoundManager.GetInstance().PlaySe( "se_serial_cansel_01" );
			}	
		}
		// Enter
		if( m_serial.Length == SERIAL_CODE_MAX && CmnInput.GetButtonDown( CmnInput.BUTTON.DECIDE ) )
		{
			// Confirmation is accepted only with exactly 16 characters.
			m_step = STEP.WAIT_RES;
			SoundManager.GetInstance().PlaySe( "se_serial_enter_02" );
		}
		
		SetLabel();
			
		// Toggles caret visibility every 0.5 s of real time.
		if( m_bringTime < Time.realtimeSinceStartup )
		{
			m_bringTime = Time.realtimeSinceStartup + BRING_SPAN;
			m_isBring = !m_isBring;
		}
	}
	
	/// <summary>
	/// キーリストへ入力キーを登録
	/// </summary>
	private void GenerateKey( char _key, char _value, int _num, string _keyHead = "", string _keyFoot = "" )
	{
		// Adds _num consecutive characters. For example, ('a','A',26) maps key "a" to "A" through
		// key "z" to "Z". Head and foot wrap only the key name, giving "[0]".
		for( int i = 0; i < _num; i++ )
		{
			int key = ( int )_key;
			int value = ( int )_value;
			
			key += i;
			value += i;
			
			string keyName = _keyHead + ( ( char )key ).ToString() + _keyFoot;
			string valueName = ( ( char )value ).ToString();
			
			m_keyList.Add( new KEY_DATA( keyName, valueName ) );
		}
	}
	
	/// <summary>
	/// ラベルへ文字を設置する
	/// </summary>
	private void SetLabel()
	{
		// Fills each label with its group of four. For example, with 6 characters label 0 gets
		// characters 0 to 3 and label 1 gets 2 characters plus the caret when visible. Labels 2
		// and 3 start past the length and are emptied. A group starting exactly at the length
		// shows only the caret, marking the next slot.
		int num = SERIAL_CODE_MAX / SERIAL_CODE_SPLIT;
		for( int listNum = 0; listNum < num; listNum++ )
		{
			if( m_serial.Length >= SERIAL_CODE_SPLIT * listNum )
			{
				int strNum = SERIAL_CODE_SPLIT * listNum;
				int strLen = SERIAL_CODE_SPLIT;
				if( SERIAL_CODE_SPLIT > m_serial.Length - SERIAL_CODE_SPLIT * listNum )
				{
					strLen = m_serial.Length - SERIAL_CODE_SPLIT * listNum;
				}
				m_labelList[listNum].text = m_serial.Substring( strNum, strLen );
				
				if( strLen < SERIAL_CODE_SPLIT && m_isBring )
				{
					m_labelList[ listNum ].text += "|"; 
				}
			}
			else
			{
				m_labelList[ listNum ].text = string.Empty;
			}
		}
		
		// The confirm button shows only with a full serial. The activeSelf checks avoid calling
		// SetActive every frame.
		if( m_serial.Length == SERIAL_CODE_MAX )
		{
			if( !m_goBtn.activeSelf ) m_goBtn.SetActive( true );
		}
		else
		{
			if( m_goBtn.activeSelf ) m_goBtn.SetActive( false );
		}
	}
	
	/// <summary>
	/// サーバーに対してリクエストを行う
	/// </summary>
	private IEnumerator RequestServer()
	{
		Log.Info( "Request Serial Server" );
		// Requires a full 16-character serial, because each Substring below takes four characters.
		CmnBase.Assert( ( m_serial.Length == SERIAL_CODE_MAX ), "Serial is not complete. Length: " + m_serial.Length );
		
		m_requestTime = 0.0f;
		
		WWWForm form = new WWWForm();
		// Sends the device identifier as pkun and the four serial groups as pksl1 to pksl4.
		form.AddField( "pkun", SystemInfo.deviceUniqueIdentifier );
		Log.Info( "pkun :" + SystemInfo.deviceUniqueIdentifier );
		
		int splitNum = SERIAL_CODE_MAX / SERIAL_CODE_SPLIT;
		for( int i = 0; i < splitNum; i++ )
		{
			form.AddField( "pksl" + ( i + 1 ), m_serial.Substring( SERIAL_CODE_SPLIT * i, SERIAL_CODE_SPLIT ) );
			Log.Info( "pksl" + ( i + 1 ) + ": set" );
		}
		
		WWW www = new WWW( SERIAL_SERVER_URL, form );
		yield return www;
		
		m_goConnect.SetActive( false );
		// A transport error counts as a connection failure rather than a bad serial and leads to
		// ERROR, which is local mode.
		if ( !string.IsNullOrEmpty( www.error ) ) 
		{
			//サーバー接続失敗時はローカルモードに設定
			Log.Error( "Access Invalid :" + www.error );
			MonoSingleton<CmnWindow>.GetInstance().Open( 
				CmnWindow.MODE.CONFIRMATION, "認証サーバーに接続できませんでした。[br]ローカルモードで起動します。" );
			m_step = STEP.ERROR;
		} 
		else if( GetIsEnable( www.text ) )
		{
			//シリアル有効
			MonoSingleton<CmnConfig>.GetInstance().playerSetting.nbLocalMode = 0;
			if ( m_goFrame.activeSelf ) 
			{
				//入力画面を表示している場合はWindowを表示させる
				MonoSingleton<CmnWindow>.GetInstance().Open( 
					CmnWindow.MODE.CONFIRMATION, "認証に成功しました。" );
				m_step = STEP.SUCCESS;
			}
			else
			{
				// With a saved serial and no frame shown, a valid check ends without a window.
				m_step = STEP.END;	
			}
		}
		else
		{
			Log.Info( "Serial Error: " + www.text );
			MonoSingleton<CmnWindow>.GetInstance().Open( 
				CmnWindow.MODE.CONFIRMATION, "シリアルが違います。\nシリアルを確認して下さい" );
			SoundManager.GetInstance().PlaySe( "se_serial_error_01" );
			m_step = STEP.INVALID;
		}
	}
	
	/// <summary>
	/// レスポンスにシリアル有効を示すキーワードが含まれるかどうかを返します。
	/// </summary>
	private bool GetIsEnable( string _val )
	{
		// Any response containing SUCCESS or REGISTERED counts as valid; Contains is a
		// case-sensitive substring match.
		if( _val.Contains( "SUCCESS" ) )
		{
			return true;
		}

		if( _val.Contains( "REGISTERED" ) )
		{
			return true;
		}
		
		return false;
	}
}
