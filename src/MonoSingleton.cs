/*
 * Keeps one instance of T. GetInstance uses the one Awake registered, else one found in the scene,
 * else a new GameObject that survives scene loads. Quitting clears the slot.
 */
using UnityEngine;

/// <summary>
/// シーンに一つだけの MonoBehaviour。無ければロードをまたいで残るオブジェクトに作る。
/// </summary>
public class MonoSingleton<T> : CmnBase where T : MonoSingleton<T>
{
	private static T m_instance;

	public static T GetInstance()
	{
		if( m_instance == null ) {
			m_instance = (T)FindObjectOfType( typeof( T ) );
			if( m_instance == null ) {
				GameObject go = new GameObject( typeof( T ).Name );
				DontDestroyOnLoad( go );
				m_instance = go.AddComponent<T>();
			}
		}
		return m_instance;
	}

	protected void Awake()
	{
		// A later instance leaves the first one registered.
		if( m_instance == null ) {
			m_instance = (T)this;
		}
	}

	protected void OnApplicationQuit()
	{
		m_instance = null;
	}
}
