/*
 * Lobby button whose bool flags show or hide optional child objects: isAct drives m_btnAct, which
 * the lobby shows for the item under the cursor, while isOn and isInput both drive m_btnOn. Awake
 * hides both children, so every button starts unhighlighted and off.
 */
using UnityEngine;

public class LobbyBtn : CmnBase
{
    public GameObject m_btnAct;
    public GameObject m_btnOn;

    private bool m_isAct;
    private bool m_isOn;
    private bool m_isInput;

    public bool isAct
    {
        set
        {
            m_isAct = value;
            if( m_btnAct != null)
            {
                m_btnAct.SetActive( value );
            }
        }
        get { return m_isAct; }
    }

    public bool isOn
    {
        set
        {
            m_isOn = value;
            if (m_btnOn != null)
            {
                m_btnOn.SetActive(value);
            }
        }
        get { return m_isOn; }
    }

    /// <summary>
    /// Shares m_btnOn with isOn, so whichever of the two setters runs last decides whether that
    /// object is visible.
    /// </summary>
    public bool isInput
    {
        set
        {
            m_isInput = value;
            if (m_btnOn != null)
            {
                m_btnOn.SetActive(value);
            }
        }
        get { return m_isInput; }
    }

    void Awake()
    {        
        if (m_btnAct != null)
        {
            m_btnAct.SetActive(false);
        }
        if (m_btnOn != null)
        {
            m_btnOn.SetActive(false);
        }
    }	
}
