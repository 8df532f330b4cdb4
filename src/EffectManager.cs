/*
 * Loads the battle effect prefabs from Resources once and keeps them in PREFAB_TBL order. A path
 * that does not load still adds a null entry, so the count always equals the table length.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エフェクト管理
/// </summary>
public class EffectManager : Singleton<EffectManager>
{
	// バトルで使うエフェクト
	private static readonly string[] PREFAB_TBL = {
		"Prefabs/Effects/EffectHit",
		"Prefabs/Effects/EffectGuard",
		"Prefabs/Effects/EffectDash",
		"Prefabs/Effects/EffectDead",
	};

	private List<GameObject> m_prefabList;

	// 一度だけロードする
	public void LoadPrefabs()
	{
		// A non-null list means loading already ran, so later calls return without reloading.
		if( m_prefabList != null ) {
			return;
		}
		m_prefabList = new List<GameObject>();
		foreach( string path in PREFAB_TBL ) {
			m_prefabList.Add( Resources.Load( path ) as GameObject );
		}
		Log.Info( "Effect: " + m_prefabList.Count + " prefabs loaded" );
	}
}
