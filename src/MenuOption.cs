/*
 * Option screen for one MenuOptTbl mode, chosen through the public mode field. OnEnable enters
 * SELECT. The first Update after that only resets the row cursor and axis history and draws the
 * labels. Later Updates move the row with UpdateMenu, step the row's value on horizontal edges,
 * and redraw. GetValue and SetValue map each mode and row pair onto a field of the CmnConfig
 * singleton, and GetValue also returns the allowed range, so changes go straight into the config.
 * Cancel saves and applies them, then sets END for the caller to see through isEnd.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// オプション: モードごとの設定を上下で選び、左右で変える。キャンセルで保存して反映
/// </summary>
public class MenuOption : MenuBase
{
	public MenuOptTbl.MODE	mode;
	/// <summary>
	/// Rows beyond the mode's item count are blanked.
	/// </summary>
	public List<UILabel>	m_labelList;		// 行

	private int				m_cursor;
	private float			m_horizontalHis;

	private STEP			m_step = STEP.NO;
	private STEP			m_stepHis = STEP.NO;

	private readonly float	AXIS_MARGIN = 0.7f;

	private enum STEP
	{
		NO,
		SELECT,
		END,
		MAX,
	};

	public bool isEnd
	{
		get { return m_step == STEP.END; }
	}

	private void Awake()
	{
		SetReverse( true );
	}

	private void OnEnable()
	{
		OnEnableBase();
		m_step = STEP.SELECT;
		m_stepHis = STEP.NO;
	}

	private void Update()
	{
		UpdateBase();

		if( m_step != m_stepHis )
		{
			m_stepHis = m_step;
			if( m_step == STEP.SELECT )
			{
				m_cursor = 0;
				// Starting from the current stick position keeps a stick already held from
				// changing a value on the first frame.
				m_horizontalHis = Input.GetAxisRaw( "Horizontal" );
				SetLabel();
			}
			// The setup frame handles no input.
			return;
		}

		if( m_step != STEP.SELECT )
		{
			return;
		}

		// Taken before UpdateMenu moves the cursor in place, so the redraw check below can see a
		// row change.
		int cursor = m_cursor;
		UpdateMenu( ref m_cursor, GetItemMax() );

		// 左右で値を変える（範囲内）
		float horizontal = Input.GetAxisRaw( "Horizontal" );
		int add = 0;
		// Only a crossing of the 0.7 margin counts, so holding the stick steps the value once.
		if( horizontal > AXIS_MARGIN && m_horizontalHis <= AXIS_MARGIN )
		{
			add = 1;
		}
		if( horizontal < -AXIS_MARGIN && m_horizontalHis >= -AXIS_MARGIN )
		{
			add = -1;
		}
		m_horizontalHis = horizontal;

		if( add != 0 )
		{
			int min, max;
			int value = GetValue( m_cursor, out min, out max );
			// Clamping keeps the value in range, and nothing is written or played unless it
			// changes. ROUND at 5 pressed right gives 6, which clamps to 5, so nothing happens.
			int next = Mathf.Clamp( value + add, min, max );
			if( next != value )
			{
				SetValue( m_cursor, next );
				SoundManager.GetInstance().PlaySe( "se_cursor_01" );
			}
		}

		if( cursor != m_cursor || add != 0 )
		{
			SetLabel();
		}

		if( CmnInput.GetButtonDown( CmnInput.BUTTON.CANCEL ) )
		{
			// 終了と同じフレームで保存して反映（次のフレームで閉じられる）
			MonoSingleton<CmnConfig>.GetInstance().Save();
			MonoSingleton<CmnConfig>.GetInstance().SetSettings();
			SoundManager.GetInstance().PlaySe( "se_cancel_01" );
			m_step = STEP.END;
		}
	}

	private int GetItemMax()
	{
		// The row count comes from the current mode's item names, for example 6 for CONTROLLER.
		return MenuOptTbl.itemNames[(int)mode].Length;
	}

	private void SetLabel()
	{
		for( int i = 0; i < m_labelList.Count; i++ )
		{
			if( i < GetItemMax() )
			{
				// A selected ROUND row holding 3 reads "> ラウンド数 : 3".
				m_labelList[i].text = ( i == m_cursor ? "> " : "  " ) + MenuOptTbl.itemNames[(int)mode][i] + " : " + GetValueText( i );
			}
			else
			{
				m_labelList[i].text = string.Empty;
			}
		}
	}

	private string GetValueText( int _row )
	{
		int min, max;
		int value = GetValue( _row, out min, out max );
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		// Difficulty and quality show the enum name, flags show ON/OFF, and controller rows show
		// "Button n". Resolution shows videoSetting width x height rather than the value, and
		// other rows, such as round count and volumes, show the number.
		switch( mode )
		{
			case MenuOptTbl.MODE.GAME:
				if( _row == (int)MenuOptTbl.GAME.DIFFICULTY ) return ( (CmnConfig.DIFFICULTY)value ).ToString();
				if( _row == (int)MenuOptTbl.GAME.SAVE_REPLAY ) return value != 0 ? "ON" : "OFF";
				break;
			case MenuOptTbl.MODE.CONTROLLER:
				return "Button " + value;
			case MenuOptTbl.MODE.VIDEO:
				if( _row == (int)MenuOptTbl.VIDEO.RESOLUTION ) return config.videoSetting.width + "x" + config.videoSetting.height;
				if( _row == (int)MenuOptTbl.VIDEO.QUALITY ) return ( (CmnConfig.QUALITY)value ).ToString();
				// The VIDEO rows left here are FULL_SCREEN and FPS, both flags.
				return value != 0 ? "ON" : "OFF";
		}
		return value.ToString();
	}

	// 行の値と範囲
	private int GetValue( int _row, out int _min, out int _max )
	{
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		// The 0..1 default serves the flag rows, which return 1 or 0.
		_min = 0;
		_max = 1;
		switch( mode )
		{
			case MenuOptTbl.MODE.GAME:
				// Rows not named fall to default, which is how SAVE_REPLAY is reached.
				switch( (MenuOptTbl.GAME)_row )
				{
					case MenuOptTbl.GAME.ROUND:
						_min = MenuOptTbl.ROUND_MIN;
						_max = MenuOptTbl.ROUND_MAX;
						return config.gameSetting.roundMax;
					case MenuOptTbl.GAME.DIFFICULTY:
						_min = (int)CmnConfig.DIFFICULTY.EASY;
						// MAX is the enum's count member, so MAX - 1 is its last real value.
						_max = (int)CmnConfig.DIFFICULTY.MAX - 1;
						return (int)config.gameSetting.difficulty;
					default:
						return config.gameSetting.isSaveReplay ? 1 : 0;
				}

			case MenuOptTbl.MODE.CONTROLLER:
				// Every controller row shares the range 0..jbTbl.Length - 1, one value per
				// CmnInput.jbTbl entry.
				_max = CmnInput.jbTbl.Length - 1;
				switch( (MenuOptTbl.CONTROLLER)_row )
				{
					case MenuOptTbl.CONTROLLER.VERTICAL:	return config.controllerSetting.vertical;
					case MenuOptTbl.CONTROLLER.SP:			return config.controllerSetting.sp;
					case MenuOptTbl.CONTROLLER.ATK_L:		return config.controllerSetting.atkLeft;
					case MenuOptTbl.CONTROLLER.ATK_R:		return config.controllerSetting.atkRight;
					case MenuOptTbl.CONTROLLER.ATK_C:		return config.controllerSetting.atkCenter;
					default:								return config.controllerSetting.pause;
				}

			case MenuOptTbl.MODE.VIDEO:
				switch( (MenuOptTbl.VIDEO)_row )
				{
					case MenuOptTbl.VIDEO.RESOLUTION:
						_min = (int)CmnConfig.RESOLUTION.R640X480;
						_max = (int)CmnConfig.RESOLUTION.MAX - 1;
						return (int)config.videoSetting.resolution;
					case MenuOptTbl.VIDEO.FULL_SCREEN:
						return config.videoSetting.isFullScreen ? 1 : 0;
					case MenuOptTbl.VIDEO.QUALITY:
						_min = (int)CmnConfig.QUALITY.LOW;
						// The quality upper bound comes from the length of
						// CmnConfigTbl.qualityTbl, not from the QUALITY enum.
						_max = CmnConfigTbl.qualityTbl.Length - 1;
						return config.videoSetting.qualityLevel;
					default:
						return config.videoSetting.isShowFps ? 1 : 0;
				}

			default:
				// Volumes range from 0 to CmnConfig.SOUND_VOLUME_MAX.
				_max = CmnConfig.SOUND_VOLUME_MAX;
				switch( (MenuOptTbl.SOUND)_row )
				{
					case MenuOptTbl.SOUND.BGM:	return config.soundSetting.bgmVolume;
					case MenuOptTbl.SOUND.SE:	return config.soundSetting.seVolume;
					default:					return config.soundSetting.voiceVolume;
				}
		}
	}

	private void SetValue( int _row, int _value )
	{
		// Uses the same row mapping as GetValue. The only caller passes a value already clamped to
		// GetValue's range, and this method does no checking of its own.
		CmnConfig config = MonoSingleton<CmnConfig>.GetInstance();
		switch( mode )
		{
			case MenuOptTbl.MODE.GAME:
				switch( (MenuOptTbl.GAME)_row )
				{
					case MenuOptTbl.GAME.ROUND:			config.gameSetting.roundMax = _value; break;
					case MenuOptTbl.GAME.DIFFICULTY:	config.gameSetting.difficulty = (CmnConfig.DIFFICULTY)_value; break;
					default:							config.gameSetting.isSaveReplay = _value != 0; break;
				}
				break;

			case MenuOptTbl.MODE.CONTROLLER:
				switch( (MenuOptTbl.CONTROLLER)_row )
				{
					case MenuOptTbl.CONTROLLER.VERTICAL:	config.controllerSetting.vertical = _value; break;
					case MenuOptTbl.CONTROLLER.SP:			config.controllerSetting.sp = _value; break;
					case MenuOptTbl.CONTROLLER.ATK_L:		config.controllerSetting.atkLeft = _value; break;
					case MenuOptTbl.CONTROLLER.ATK_R:		config.controllerSetting.atkRight = _value; break;
					case MenuOptTbl.CONTROLLER.ATK_C:		config.controllerSetting.atkCenter = _value; break;
					default:								config.controllerSetting.pause = _value; break;
				}
				break;

			case MenuOptTbl.MODE.VIDEO:
				switch( (MenuOptTbl.VIDEO)_row )
				{
					case MenuOptTbl.VIDEO.RESOLUTION:	config.videoSetting.resolution = (CmnConfig.RESOLUTION)_value; break;
					case MenuOptTbl.VIDEO.FULL_SCREEN:	config.videoSetting.isFullScreen = _value != 0; break;
					case MenuOptTbl.VIDEO.QUALITY:		config.videoSetting.qualityLevel = _value; break;
					default:							config.videoSetting.isShowFps = _value != 0; break;
				}
				break;

			default:
				switch( (MenuOptTbl.SOUND)_row )
				{
					case MenuOptTbl.SOUND.BGM:	config.soundSetting.bgmVolume = _value; break;
					case MenuOptTbl.SOUND.SE:	config.soundSetting.seVolume = _value; break;
					default:					config.soundSetting.voiceVolume = _value; break;
				}
				break;
		}
	}
}
