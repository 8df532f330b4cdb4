/*
 * One row in the lobby player list: the setters write the name and comment labels with NGUI color
 * prefixes, and isAct shows or hides the frame effect that marks the selected row.
 */
using UnityEngine;

//=============================================================================
/// <summary>
/// Class Name : LobbyPlayer
/// </summary>
//=============================================================================
public class LobbyPlayer : CmnBase
{
	#region members
	public GameObject m_goFrame;
	public GameObject m_goFrameEff;
	public UILabel m_name;
	public UILabel m_comment;
	#endregion
	#region const
	#endregion
	#region public
	#region property
	public string name
	{
		set	{
			m_name.text = "[000000]" + value;
		}
	}
	public string comment
	{
		set	{
			m_comment.text = "[ffffff]" + value;
		}
	}
	/// <summary>
	/// Write-only; true activates m_goFrameEff and false deactivates it.
	/// </summary>
	public bool isAct
	{
		set	{
			if( value ) {
				m_goFrameEff.SetActive( true );
			}
			else {
				m_goFrameEff.SetActive( false );
			}
		}
	}
	#endregion
	#endregion
	#region private
	#endregion
	#region coroutine
	#endregion
}
