// Plain in-process stand-in for the Photon cloud: the dispatcher that answers requests on the next frame and sends the callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhotonHandler : MonoBehaviour
{
	static PhotonHandler s_handler;
	static List<KeyValuePair<int, Action>> s_queue = new List<KeyValuePair<int, Action>>();

	internal static void Queue( Action _action ) {
		if( s_handler == null ) {
			GameObject go = new GameObject( "PhotonMono" );
			DontDestroyOnLoad( go );
			s_handler = go.AddComponent<PhotonHandler>();
		}
		s_queue.Add( new KeyValuePair<int, Action>( Time.frameCount, _action ) );
	}

	internal static void Clear() { s_queue.Clear(); }

	/// <summary>Sends the callback to every active MonoBehaviour's object, once an object.</summary>
	internal static void Send( string _method, object _arg = null ) {
		HashSet<GameObject> done = new HashSet<GameObject>();
		foreach( MonoBehaviour mb in FindObjectsOfType( typeof( MonoBehaviour ) ) ) {
			if( done.Add( mb.gameObject ) ) mb.gameObject.SendMessage( _method, _arg, SendMessageOptions.DontRequireReceiver );
		}
	}

	void Update() {
		// 前のフレームまでに積まれた要求だけ
		while( s_queue.Count > 0 && s_queue[0].Key < Time.frameCount ) {
			Action action = s_queue[0].Value;
			s_queue.RemoveAt( 0 );
			action();
		}
	}
}
