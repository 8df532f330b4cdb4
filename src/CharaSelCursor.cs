/*
 * Controls one cell's highlight on the select grid. The highlight has two overlays: m_goActive for
 * the player's choice and m_goActiveRival for the rival's. isActive turns the highlight on or off,
 * using whichever overlay matches the current mode, and changes the sprite depth and plays an
 * animation. isRivalMode swaps a visible overlay for the other one, so the highlight survives a
 * mode change.
 */
using UnityEngine;

/// <summary>
/// キャラクターセレクトのカーソルコントローラ.
/// </summary>
public class CharaSelCursor : CmnBase
{
    public GameObject m_goActive;
    public GameObject m_goActiveRival;
    public UISprite m_cursor;

    private bool m_isRivalMode = false;
    private bool m_isActive = false;

    /// <summary>
    /// While active, the cursor sprite is drawn at depth 22 instead of 20, above inactive cursors.
    /// </summary>
    private int ACT_DEPTH = 22;
    private int DEF_DEPTH = 20;

    public bool isActive { 
        set { SetActive( value ); }
    }

    public bool isRivalMode
    {
        set
        {
            // 状態切り替え
            if( m_isRivalMode != value ) 
            {
                if( value ) 
                {
                    // The highlight carries over to the rival overlay only if the player overlay
                    // was showing.
                    if( m_goActive.activeSelf ) {
                        m_goActiveRival.SetActive( true );
                    }
                    m_goActive.SetActive( false );
                } 
                else 
                {
                    if( m_goActiveRival.activeSelf ) {
                        m_goActive.SetActive( true );
                    }
                    m_goActiveRival.SetActive( false );
                }
            }

            // 情報登録
            m_isRivalMode = value;
        }
    }

    void Start()
    {
        m_goActive.SetActive(false);
        m_goActiveRival.SetActive(false);
    }

    void SetActive( bool _isActive )
    {
        // Repeated calls with the same value do nothing, so the animations do not restart.
        if( m_isActive != _isActive )
        {
            m_isActive = _isActive;

            if( m_isActive ) 
            {
                // 開く
                if( m_isRivalMode ) {
                    m_goActiveRival.SetActive( true );
                } 
                else 
                {
                    m_goActive.SetActive( true );
                }
                
                m_cursor.depth = ACT_DEPTH;
                animation.Play( "CharaSelCursorAct" );
            } 
            else 
            {
                // 閉じる
                if( m_isRivalMode ) {
                    m_goActiveRival.SetActive( false );
                }
                else 
                {
                    m_goActive.SetActive( false );
                }
                m_cursor.depth = DEF_DEPTH;
                animation.Play( "CharaSelCursorNotAct" );
            }
        }
    }
}
