/*
 * Runs the menu background. Awake picks a random MenuCharaTbl entry for the character texture and
 * loads its logo from Resources under Textures/Menu. SetBegin activates the root and shows the
 * character. SetEnd plays the close clip and hides the character, and isEnd turns true once that
 * clip has stopped. Disabling deactivates the root, so the next SetBegin runs in full. The info
 * and title methods forward to the two MenuInfo panels.
 */
using System;
using UnityEngine;

//=============================================================================
/// <summary>
/// Class Name : MenuBg
/// </summary>
//=============================================================================
public class MenuBg : CmnBase
{
	#region members
	public GameObject m_goRoot;
	public MenuChara m_chara;
	public UITexture m_iconTex;
	public MenuInfo m_menuInfo;
	public MenuInfo m_menuTitle;
	private bool	m_isEnd;
	#endregion
	#region const
	#endregion
	#region public
	#region property
	public bool isBegin
	{
		get	{
			// True from SetBegin until OnDisable deactivates the root.
			return m_goRoot.activeSelf;
		}
	}
	public bool	isEnd
	{
		get	{
			// Needs both an end request and the root animation having stopped.
			return m_isEnd && m_goRoot.animation.isPlaying == false;
		}
	}
	#endregion
	#endregion
	#region private
	//-------------------------------------------------------------------------
	/// <summary>
	/// Awake.
	/// </summary>
	//-------------------------------------------------------------------------
	void Awake()
	{
		// The integer Range upper bound is exclusive, so the index runs from 0 to Length - 1.
		int _num = UnityEngine.Random.Range( 0, MenuCharaTbl.Tbl.Length );
		m_chara.SetTex( MenuCharaTbl.Tbl[_num].tex );
		m_iconTex.mainTexture = Resources.Load<Texture>( "Textures/Menu/" + MenuCharaTbl.Tbl[_num].logo );
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Raises the disable event.
	/// </summary>
	//-------------------------------------------------------------------------
	void OnDisable()
	{
		m_goRoot.SetActive( false );
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the begin.
	/// </summary>
	//-------------------------------------------------------------------------
	public void SetBegin()
	{
		// Does nothing while the root is already active, so repeated calls don't restart the show.
		if( m_goRoot.activeSelf ) {
			return;
		}
		m_goRoot.SetActive( true );
		m_chara.SetShow();
		m_isEnd = false;
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the end.
	/// </summary>
	//-------------------------------------------------------------------------
	public void SetEnd()
	{
		// Runs once for each SetBegin, which clears m_isEnd.
		if( m_isEnd ) {
			return;
		}
		m_isEnd = true;
		// Expects a clip named MenuBgClose on the root's animation; isEnd waits for it to stop.
		m_goRoot.animation.Play( "MenuBgClose" );
		m_chara.SetHide();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the info.
	/// </summary>
	//-------------------------------------------------------------------------
	public void SetInfo( string _sprName )
	{
		m_menuInfo.Set( _sprName );
	}
	public void ShowInfo()
	{
		m_menuInfo.Show();
	}
	public void HideInfo()
	{
		m_menuInfo.Hide();
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Sets the title.
	/// </summary>
	//-------------------------------------------------------------------------
	public void SetTitle( string _sprName )
	{
		m_menuTitle.Set( _sprName );
	}
	#endregion
	#region coroutine
	#endregion
}
