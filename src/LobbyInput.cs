/*
 * Lobby button that doubles as a text box: pressing decide while it is highlighted starts editing,
 * and a newline in the typed text ends editing. The entry is then stored as the player's comment
 * or posted as a chat message, depending on m_mode. Each frame the text is copied between m_str
 * and the UIInput and clipped to COMMENT_MAX while typing. Messages are posted by HTTP coroutines;
 * a leading '*' also sends the rest to a notice endpoint. The lobby controller calls SendStr
 * directly for system announcements.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LobbyInput : LobbyBtn
{
    public UIInput m_input;
    public LobbyMessageList m_messageList;

    public enum MODE
    {
        NO,
        COMMENT,
        MESSAGE,
        MAX
    }

    /// <summary>
    /// Set per instance: COMMENT stores the entry, MESSAGE sends it, and NO only logs an error.
    /// </summary>
    public MODE m_mode;

    private string m_str = string.Empty;
    private string m_tweetStr = string.Empty;
    /// <summary>
    /// Holds the last chat server reply; cleared by ClearStr on each send.
    /// </summary>
    private string m_log = string.Empty;

    private readonly string LOBBY_SERVER_OPINION = "http://203.0.113.20:8080/ISChatServer/chatRoomOpinion";
    private readonly string TWITTER_SERVER_OPINION = "http://203.0.113.20:8080/ISChatServer/lobbyNotice";

    bool m_isError = false;
    /// <summary>
    /// Set on every non-empty submission; the controller clears it after publishing a comment.
    /// </summary>
    bool m_isChange = false;

    /// <summary>
    /// Setting this also updates the visible field.
    /// </summary>
    public string str
    {
        get { return m_str; }
        set { 
            m_str = value;
            m_input.text = value;
        }
    }

    public bool isError
    {
        get { return m_isError; }
    }

    public bool isChange
    {
        set { m_isChange = value; }
        get { return m_isChange; }
    }

    void Update()
    {
        // Input is ignored unless this button is the highlighted one.
        if (!m_btnAct.activeSelf)
        {
            return;
        }

        if (CmnInput.GetButtonDown(CmnInput.BUTTON.DECIDE))
        {
            if (!isInput)
            {
                isInput = true;

                m_input.isSelected = true;

                m_btnOn.SetActive(true);
            }
        }

        // While editing, focus is forced back onto the field and its text is copied into m_str
        // each frame.
        if (isInput)
        {
            if (!m_input.isSelected)
            {
                m_input.isSelected = true;
            }

            m_str = m_input.text;

            // Enter arrives as a newline in the text. It is stripped, and an entry left empty is
            // dropped, though editing still ends.
            if (m_str.Contains("\n"))
            {
                m_str = m_str.Replace("\n", string.Empty);

                if (m_str.Length > 0)
                {
                    switch (m_mode)
                    {
                        case MODE.NO:
                            Log.Error("Input Mode is not setting.");
                            break;

                        case MODE.COMMENT:
                            SetComment();
                            break;

                        case MODE.MESSAGE:
                            Send();
                            break;
                    }

                    m_isChange = true;

                    SoundManager.GetInstance().PlaySe( "se_menu_enter_01" );
                }

                isInput = false;

                m_input.isSelected = false;

                m_btnOn.SetActive( false );
            }
            else
            {
                // Remove keeps only the first COMMENT_MAX characters; with a limit of 20, a
                // 25-character entry is cut to its first 20.
                if (m_str.Length > CmnConfig.COMMENT_MAX)
                {
                    m_str = m_str.Remove(CmnConfig.COMMENT_MAX);
                }
            }

            m_input.text = m_str;
        }
    }


    private void ClearStr()
    {
        m_str = string.Empty;
        m_input.text = m_str;

        m_log = string.Empty;
    }

    /// <summary>
    /// m_str must be non-empty, since its first character is read directly. Both coroutines build
    /// their forms before their first yield, so they capture m_str before ClearStr empties it. With
    /// a leading '*', the chat copy is also sent without it.
    /// </summary>
    public void Send()
    {
        // 送るルームチャット

        // 先頭が*なら送る、通知チャット

        if( m_str[0] == '*' )
        {
            m_str = m_str.Substring(1);
            m_tweetStr = m_str;
            StartCoroutine(RequestSendTwitter());
        }

        StartCoroutine( RequestSendMessage() );

        ClearStr();
    }

    /// <summary>
    /// Used for announcements; this text skips the length limit and newline handling in Update.
    /// </summary>
    public void SendStr( string _str )
    {
        m_str = _str;
        Send();
    }

    /// <summary>
    /// Saves the comment only to local settings; the controller publishes it when the comment
    /// button is confirmed.
    /// </summary>
    public void SetComment()
    {
        Log.Info( "Set Comment" );
        CmnConfig.GetInstance().playerSetting.comment = m_str;
    }

    /// <summary>
    /// On failure, shows a dialog with the error and sets isError. On success, keeps the reply in
    /// m_log and asks the message list to fetch the log again.
    /// </summary>
    IEnumerator RequestSendMessage()
    {
        Log.Info("Request Send Message");

        m_isError = false;

        WWWForm form = new WWWForm();

        form.AddField("pkrmid", 1);                                                     // 固定値
        form.AddField("pkusnm", CmnConfig.GetInstance().playerSetting.name);            // ユーザー名
        form.AddField("pkmsg", m_str);                                                  // チャット文字列
        form.AddField("pkun", SystemInfo.deviceUniqueIdentifier);                       // 機器固有値
        form.AddField("pklstid", 0);                                                    // 最終取得idを送る
        	
        WWW www = new WWW(LOBBY_SERVER_OPINION, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, "ロビーサーバーに接続できませんでした。[br]" + www.error);
            m_isError = true;
        }
        else
        {
            m_log = www.text;
            m_messageList.RequestLog();
        }

        Log.Info("Send Message Complete");
    }

    /// <summary>
    /// Sends only the message text. Both coroutines clear m_isError when they start and set it on
    /// failure, so an error from either stays set until the next send.
    /// </summary>
    IEnumerator RequestSendTwitter()
    {
        Log.Info("Request Send Twitter");

        m_isError = false;

        WWWForm form = new WWWForm();

        form.AddField("pkmsg", m_str);

        WWW www = new WWW(TWITTER_SERVER_OPINION, form);

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            CmnWindow.GetInstance().Open(CmnWindow.MODE.CONFIRMATION, "ロビーサーバーに接続できませんでした。[br]" + www.error);
            m_isError = true;
        }

        Log.Info("Send Tweet Complete");
    }
}
