/*
 * Translates logical buttons into Unity input checks, merging a joystick button with one or more
 * keyboard keys for each button. DECIDE and CANCEL use fixed joystick buttons 0 and 1. The game
 * buttons look up their joystick button through the indices in CmnConfig's controllerSetting, so a
 * remapping takes effect on the next call. GetButtonDown reports only the frame of the press,
 * while GetButton reports every frame the button is held.
 */
using UnityEngine;

public class CmnInput : CmnBase
{
	/// <summary>
	/// NO and MAX have no case, so both queries return false for them.
	/// </summary>
	public enum BUTTON{
		NO = 0,
		DECIDE,
		CANCEL,
		
		VERTICAL,	// 上下移動.
		SP,			// 小.
		ATK_L,		// 左
		ATK_R,		// 右
		ATK_C,		// 中.
		PAUSE,        // ポーズ.
		
		ANY,		// 何かキー.
		MAX
	};

	/// ジョイスティックのボタン配置データ
	public static readonly KeyCode[] jbTbl = {
		KeyCode.JoystickButton0,
		KeyCode.JoystickButton1,
		KeyCode.JoystickButton2,
		KeyCode.JoystickButton3,
		KeyCode.JoystickButton4,
		KeyCode.JoystickButton5,
		KeyCode.JoystickButton6,
		KeyCode.JoystickButton7,
		KeyCode.JoystickButton8,
		KeyCode.JoystickButton9,
		KeyCode.JoystickButton10,
		KeyCode.JoystickButton11,
		KeyCode.JoystickButton12,
		KeyCode.JoystickButton13,
		KeyCode.JoystickButton14,
		KeyCode.JoystickButton15,
		KeyCode.JoystickButton16,
		KeyCode.JoystickButton17,
		KeyCode.JoystickButton18,
		KeyCode.JoystickButton19,
	};

	// キーダウン取得.
	public static bool GetButtonDown(BUTTON _btn){
		// The singleton is fetched on every call, so the current controllerSetting values are read
		// each time.
		CmnConfig cmnConfig = MonoSingleton<CmnConfig>.GetInstance();
		switch(_btn){
		case BUTTON.DECIDE :
			// Both keypad Enter and Return count, so either Enter key confirms.
			return Input.GetKeyDown(jbTbl[ 0] ) || Input.GetKeyDown(KeyCode.KeypadEnter ) || Input.GetKeyDown(KeyCode.Return );
		case BUTTON.CANCEL :
			return Input.GetKeyDown(jbTbl[ 1] ) || Input.GetKeyDown(KeyCode.A ) || Input.GetKeyDown(KeyCode.Escape );
			
		case BUTTON.VERTICAL :
			// The configured index must be within 0–19, because jbTbl has 20 entries.
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.vertical ] ) || Input.GetKeyDown(KeyCode.Z );
		case BUTTON.SP :
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.sp ] ) || Input.GetKeyDown(KeyCode.A );
		case BUTTON.ATK_L :
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.atkLeft ] ) || Input.GetKeyDown(KeyCode.S );
		case BUTTON.ATK_R :
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.atkRight ] ) || Input.GetKeyDown(KeyCode.X );
		case BUTTON.ATK_C :
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.atkCenter ] ) || Input.GetKeyDown(KeyCode.D );
		case BUTTON.PAUSE :
			return Input.GetKeyDown(jbTbl[ cmnConfig.controllerSetting.pause ] ) || Input.GetKeyDown(KeyCode.Escape );
		// ANY ignores the mapping and reports any key or button at all.
		case BUTTON.ANY :
			return Input.anyKeyDown;

		default:
			break;
		}
		return false;
	}
	// キー入力取得.
	public static bool GetButton(BUTTON _btn){
		// Uses the same mapping as GetButtonDown but with held-state queries, so a change to one
		// switch must be repeated in the other.
		CmnConfig cmnConfig = MonoSingleton<CmnConfig>.GetInstance();
		switch(_btn){
		case BUTTON.DECIDE :
			return Input.GetKey(jbTbl[ 0] ) || Input.GetKey(KeyCode.KeypadEnter ) || Input.GetKey(KeyCode.Return );
		case BUTTON.CANCEL :
			return Input.GetKey(jbTbl[ 1] ) || Input.GetKey(KeyCode.A ) || Input.GetKey(KeyCode.Escape );

		case BUTTON.VERTICAL :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.vertical ] ) || Input.GetKey(KeyCode.Z );
		case BUTTON.SP :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.sp ] ) || Input.GetKey(KeyCode.A );
		case BUTTON.ATK_L :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.atkLeft ] ) || Input.GetKey(KeyCode.S );
		case BUTTON.ATK_R :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.atkRight ] ) || Input.GetKey(KeyCode.X );
		case BUTTON.ATK_C :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.atkCenter ] ) || Input.GetKey(KeyCode.D );
		case BUTTON.PAUSE :
			return Input.GetKey(jbTbl[ cmnConfig.controllerSetting.pause ] ) || Input.GetKey(KeyCode.Escape );
		case BUTTON.ANY :
			return Input.anyKey;
			
		default:
			break;
		}
		return false;
	}
	

}
