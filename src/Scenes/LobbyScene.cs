/*
 * Builds the lobby as loose top-level parts, collects them in parts, then moves them all under
 * LobbyMain and wires them into LobbyController. The six cursor buttons go into cursorList, whose
 * index order is the controller's cursor order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lobby シーン: "LobbyMain"（名前入力、チャット、対戦相手の一覧、発言とコメントの入力、自分の情報、CURSOR の順の六つのボタン）
/// </summary>
public static class LobbyScene
{
	public static void Build()
	{
		// 入力欄、その持ち主、LobbyMain の順に作る（Update もこの順）:
		// Enter のフレームに入力欄の送信が済んでからロビーが決定を読む
		List<Transform> parts = new List<Transform>();

		// 名前入力
		UIInput nameInput = TextInput( "NameInput" );
		// Created with no parent; it moves under LobbyMain near the end of Build.
		LobbyNameEntry nameEntry = SceneParts.Child( null, "LobbyNameEntry" ).AddComponent<LobbyNameEntry>();
		nameEntry.m_input = nameInput;
		nameInput.transform.parent = nameEntry.transform;
		SceneParts.Label( nameEntry.transform, "Title", "名前を入力してください" );
		parts.Add( nameEntry.transform );

		// チャットの一覧
		LobbyMessageList message = SceneParts.Child( null, "LobbyMessageList" ).AddComponent<LobbyMessageList>();
		// Same path that SceneLayouts registers for LobbyMessageLogPrefab; the cast gives null if
		// nothing loads.
		message.m_prefab = (GameObject)Resources.Load( "Prefabs/Lobby/LobbyMessageLog" );
		message.m_trRoot = SceneParts.Child( message.transform, "Root" ).transform;
		parts.Add( message.transform );

		// 対戦相手の一覧（ボタンを兼ねる）
		LobbyPlayerList player = Button<LobbyPlayerList>( "LobbyPlayerList", "対戦相手" );
		player.m_prefab = (GameObject)Resources.Load( "Prefabs/Lobby/LobbyPlayerFrame" );
		player.m_trRoot = SceneParts.Child( player.transform, "Root" ).transform;
		// The cover is also handed to the controller as m_goPlayerListCover.
		GameObject cover = SceneParts.Child( player.transform, "Cover" );
		SceneParts.Sprite( cover.transform, "Sprite", "LobbyPlayerListCover" );
		parts.Add( player.transform );

		// 発言とコメントの入力
		LobbyInput inputMessage = InputButton( "LobbyInputMessage", "発言", LobbyInput.MODE.MESSAGE, message );
		// Both input buttons get the same chat list and differ only in mode and label.
		LobbyInput comment = InputButton( "LobbyInputComment", "コメント", LobbyInput.MODE.COMMENT, message );
		parts.Add( inputMessage.transform );
		parts.Add( comment.transform );

		// CURSOR の順: INPUT, COMMENT, PLAYER_LIST, PERMISSION, RANDOM, EXIT
		List<LobbyBtn> cursorList = new List<LobbyBtn>() {
			inputMessage,
			comment,
			player,
			Button<LobbyBtn>( "LobbyBtnPermission", "対戦受付" ),
			Button<LobbyBtn>( "LobbyBtnRandom", "ランダム対戦" ),
			Button<LobbyBtn>( "LobbyBtnExit", "退室" ),
		};
		// Starts at 3 because the first three entries were already added to parts, so only
		// Permission, Random and Exit are added here.
		for( int i = 3; i < cursorList.Count; i++ ) {
			parts.Add( cursorList[i].transform );
		}

		GameObject goMain = new GameObject( "LobbyMain" );
		LobbyController ctrl = goMain.AddComponent<LobbyController>();
		foreach( Transform part in parts ) {
			part.parent = goMain.transform;
		}
		ctrl.m_nameEntry = nameEntry;
		ctrl.m_message = message;
		ctrl.m_player = player;
		ctrl.m_goPlayerListCover = cover;
		ctrl.m_inputMessage = inputMessage;
		ctrl.m_comment = comment;
		ctrl.m_cursorList = cursorList;

		// 自分の情報
		ctrl.m_playerName = SceneParts.Label( goMain.transform, "PlayerName", string.Empty );
		ctrl.m_playerLv = SceneParts.Label( goMain.transform, "PlayerLv", string.Empty );
		ctrl.m_playerRecord = SceneParts.Label( goMain.transform, "PlayerRecord", string.Empty );
	}

	private static LobbyInput InputButton( string _name, string _text, LobbyInput.MODE _mode, LobbyMessageList _messageList )
	{
		// The input is created before its button, matching the order rule at the top of Build.
		UIInput input = TextInput( "Input" );
		LobbyInput btn = Button<LobbyInput>( _name, _text );
		input.transform.parent = btn.transform;
		btn.m_input = input;
		btn.m_mode = _mode;
		btn.m_messageList = _messageList;
		return btn;
	}

	/// <summary>
	/// ボタン: 名前の札と、カーソル（Act）と押下中（On）の表示
	/// </summary>
	private static T Button<T>( string _name, string _text ) where T : LobbyBtn
	{
		// Sprite names come from _name, e.g. LobbyBtnExit gives LobbyBtnExitAct and
		// LobbyBtnExitOn; both start hidden.
		T btn = SceneParts.Child( null, _name ).AddComponent<T>();
		SceneParts.Label( btn.transform, "Label", _text );
		btn.m_btnAct = SceneParts.Sprite( btn.transform, "Act", _name + "Act" ).gameObject;
		btn.m_btnAct.SetActive( false );
		btn.m_btnOn = SceneParts.Sprite( btn.transform, "On", _name + "On" ).gameObject;
		btn.m_btnOn.SetActive( false );
		return btn;
	}

	private static UIInput TextInput( string _name )
	{
		// A bare UIInput on its own unparented object; callers reparent it.
		return SceneParts.Child( null, _name ).AddComponent<UIInput>();
	}
}
