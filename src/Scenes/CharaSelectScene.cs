/*
 * Builds the character select scene under CharaSelMain: a Root holding the background, the rival
 * frame, the decision labels and a Selecter. One pass over NAME_TBL adds a cursor and a character
 * picture per name, so both lists follow the table's order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// CharaSelect シーン: "CharaSelMain"（七つのカーソルと七つの絵、CURSOR_TBL の順）
/// </summary>
public static class CharaSelectScene
{
	/// <summary>
	/// Seven names; a cursor's or picture's list index equals its index here, e.g. index 2 is
	/// Cecilia.
	/// </summary>
	static readonly string[] NAME_TBL = { "Ichika", "Houki", "Cecilia", "Lingyin", "Charlotte", "Laura", "Random" };

	public static void Build()
	{
		GameObject goMain = new GameObject( "CharaSelMain" );
		CharaSelController cs = goMain.AddComponent<CharaSelController>();
		cs.m_goRoot = SceneParts.Child( goMain.transform, "Root" );
		Transform root = cs.m_goRoot.transform;
		cs.m_bgTex = SceneParts.Child( root, "Bg" ).AddComponent<UITexture>();
		// Resources.Load returns null when the texture is missing, which leaves the background
		// empty.
		cs.m_bgTex.mainTexture = Resources.Load<Texture>( "Textures/CharaSel/CharaSelBg" );

		cs.m_goRivalFrame = SceneParts.Child( root, "RivalFrame" );
		cs.m_rivalFace = SceneParts.Child( cs.m_goRivalFrame.transform, "RivalFace" ).AddComponent<UISprite>();
		cs.m_rivalName = SceneParts.Child( cs.m_goRivalFrame.transform, "RivalName" ).AddComponent<UISprite>();
		cs.m_goRivalDecide = SceneParts.Child( cs.m_goRivalFrame.transform, "RivalDecide" );
		// RIVAL OK starts hidden, while PLAYER OK is left active.
		cs.m_goRivalDecide.SetActive( false );
		cs.m_goRivalDecide.AddComponent<UILabel>().text = "RIVAL OK";
		cs.m_goPlayerDecide = SceneParts.Child( root, "PlayerDecide" );
		cs.m_goPlayerDecide.AddComponent<UILabel>().text = "PLAYER OK";

		cs.m_trSelecter = SceneParts.Child( root, "Selecter" ).transform;
		cs.m_cursorList = new List<CharaSelCursor>();
		cs.m_charaTexList = new List<CharaSelController.Tex>();
		foreach( string name in NAME_TBL ) {
			GameObject goCursor = SceneParts.Child( cs.m_trSelecter, "Cursor" + name );
			CharaSelCursor cursor = goCursor.AddComponent<CharaSelCursor>();
			// The cursor sprite sits on the same object as CharaSelCursor, e.g. CharaSelIconHouki
			// for Houki.
			cursor.m_cursor = goCursor.AddComponent<UISprite>();
			cursor.m_cursor.spriteName = "CharaSelIcon" + name;
			Animation anim = goCursor.AddComponent<Animation>();
			// These clips are empty and register only their names.
			anim.AddClip( new AnimationClip(), "CharaSelCursorAct" );
			anim.AddClip( new AnimationClip(), "CharaSelCursorNotAct" );
			cursor.m_goActive = SceneParts.Child( goCursor.transform, "Active" );
			cursor.m_goActive.AddComponent<UILabel>().text = "> " + name;
			// The Active and ActiveRival children label this cursor for the player and for the
			// rival.
			cursor.m_goActiveRival = SceneParts.Child( goCursor.transform, "ActiveRival" );
			cursor.m_goActiveRival.AddComponent<UILabel>().text = "> rival " + name;
			cs.m_cursorList.Add( cursor );

			GameObject goTex = SceneParts.Child( root, "Chara" + name );
			Animation texAnim = goTex.AddComponent<Animation>();
			texAnim.AddClip( new AnimationClip(), "CharaSelCharaOpen" );
			texAnim.AddClip( new AnimationClip(), "CharaSelCharaClose" );
			// Tex is a plain object made with new; only its tex field points to a component.
			CharaSelController.Tex tex = new CharaSelController.Tex();
			tex.tex = goTex.AddComponent<UITexture>();
			cs.m_charaTexList.Add( tex );
		}
	}
}
