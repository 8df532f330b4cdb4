using UnityEngine;

/// <summary>
/// 共通メッセージウィンドウ
/// </summary>
public class CmnWindow : MonoSingleton<CmnWindow>
{
	public enum MODE
	{
		MESSAGE,
		CONFIRMATION,
		SELECT,
		CANCEL,
	}

	private bool m_isOpen;
	private bool m_isOk;

	public bool isOpen { get { return m_isOpen; } }
	public bool isOk { get { return m_isOk; } }

	public void Open( MODE _mode, string _text ) { m_isOpen = true; m_isOk = false; }
	public void Close() { m_isOpen = false; }
}
