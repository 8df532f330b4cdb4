/*
 * Creates the base actor object when asked: tagged Player, with ActorController, ActorState and an
 * Animation holding one empty clip named Win.
 */
using UnityEngine;

/// <summary>
/// 機体の基本プレハブ（Prefabs/Actors/ActorBasePrefab）
/// </summary>
public static class ActorBasePrefab
{
	public static GameObject Build()
	{
		GameObject go = new GameObject( "ActorBasePrefab" );
		go.tag = "Player";
		go.AddComponent<ActorController>();
		go.AddComponent<ActorState>();
		go.AddComponent<Animation>().AddClip( new AnimationClip(), "Win" );
		return go;
	}
}
