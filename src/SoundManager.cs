/*
 * Plays BGM, sound effects and per-player voices through AudioSources that Awake adds to this
 * object, and caches each loaded clip by its resource path. PlayBgm can start an intro clip and
 * set a countdown that Update runs on real time before switching to the looping main track. Voice
 * and character SE lookups go through SoundTbl.CHARA_TBL, and volumes are stored by key and
 * applied only when ResetSoundSourceVolumeAll runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// サウンド管理
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
	private static readonly int PLAYER_MAX = 2;
	private readonly string BGM_PATH = "Sound/Bgm/";
	private readonly string SE_PATH = "Sound/Se/";

	private AudioSource		m_bgmSource;
	private AudioSource		m_seSource;
	/// <summary>
	/// One voice source per player, so a new voice cuts off only that player's previous one;
	/// _player must be 0 or 1.
	/// </summary>
	private AudioSource[]	m_voiceSource = new AudioSource[PLAYER_MAX];
	private Dictionary<string, AudioClip> m_clipList = new Dictionary<string, AudioClip>();
	private Dictionary<string, float> m_volumeList = new Dictionary<string, float>();
	private bool		m_isReady;
	private bool		m_isPause;
	private SoundTbl.Bgm	m_bgm;
	private float		m_introTime;		// イントロの残り時間
	private float		m_realTimeHis;

	public bool isReady { get { return m_isReady; } }
	public bool isPlayingBgm { get { return !m_isPause && ( m_introTime > 0.0f || m_bgmSource.isPlaying ); } }

	private new void Awake()
	{
		base.Awake();
		m_bgmSource = gameObject.AddComponent<AudioSource>();
		m_seSource = gameObject.AddComponent<AudioSource>();
		for( int i = 0; i < PLAYER_MAX; i++ ) {
			m_voiceSource[i] = gameObject.AddComponent<AudioSource>();
		}
		m_realTimeHis = Time.realtimeSinceStartup;
	}

	// イントロが終わったらループへ
	private void Update()
	{
		// Real time ignores Time.timeScale, and the timestamp is updated before the early return
		// so paused time does not count. Example: introTime 2.0 with 0.5 s frames switches to the
		// loop on the fourth unpaused frame.
		float deltaTime = Time.realtimeSinceStartup - m_realTimeHis;
		m_realTimeHis = Time.realtimeSinceStartup;
		if( m_introTime <= 0.0f || m_isPause ) {
			return;
		}
		m_introTime -= deltaTime;
		if( m_introTime <= 0.0f ) {
			m_introTime = 0.0f;
			// The main track after an intro always loops, whatever the table's isLoop says.
			PlayBgmClip( m_bgm.name, true );
		}
	}

	public void PreLoad( SoundTbl.TYPE _type )
	{
		// isReady is false only while this loop runs; clips are cached under the names exactly as
		// listed in SE_TBL.
		m_isReady = false;
		foreach( SoundTbl.Data data in SoundTbl.SE_TBL ) {
			if( data.type == _type ) {
				LoadClip( data.name );
			}
		}
		m_isReady = true;
	}

	public void PlayBgm( SoundTbl.BGM _bgm )
	{
		// Stopping first clears any intro countdown and pause left by the previous track.
		StopBgm();
		m_bgm = SoundTbl.BGM_TBL[(int)_bgm];
		if( m_bgm.name.Length == 0 ) {
			return;
		}
		if( m_bgm.intro.Length > 0 ) {
			m_introTime = m_bgm.introTime;
			PlayBgmClip( m_bgm.intro, false );
		} else {
			PlayBgmClip( m_bgm.name, m_bgm.isLoop );
		}
	}

	public void StopBgm()
	{
		m_introTime = 0.0f;
		m_isPause = false;
		m_bgmSource.Stop();
	}

	public void PauseBgm( bool _isPause )
	{
		bool isPauseHis = m_isPause;
		m_isPause = _isPause;
		if( _isPause ) {
			m_bgmSource.Pause();
		} else if( isPauseHis ) {
			m_bgmSource.Play();
		}
	}

	public void PlaySe( string _name )
	{
		Log.Info( "Sound: SE " + _name );
		// PlayOneShot lets effects overlap instead of replacing the source's clip.
		m_seSource.PlayOneShot( LoadClip( SE_PATH + _name ) );
	}

	public void PlaySe( string _name, float _delay )
	{
		if( _delay > 0.0f ) {
			// WaitForSeconds uses scaled time, unlike the intro timer.
			StartCoroutine( PlaySeDelay( _name, _delay ) );
		} else {
			PlaySe( _name );
		}
	}

	public void PlayVoice( ActorSpec.TYPE _type, SoundTbl.VOICE_TYPE _voice, int _player )
	{
		SoundTbl.Chara chara = SoundTbl.CHARA_TBL[(int)_type];
		if( chara == null || _voice == SoundTbl.VOICE_TYPE.NO || _voice == SoundTbl.VOICE_TYPE.MAX ) {
			return;
		}
		AudioSource source = m_voiceSource[_player];
		// SE_DASH 以降はキャラの SE 名
		if( _voice >= SoundTbl.VOICE_TYPE.SE_DASH ) {
			string[] seList = { chara.seDash, chara.seMoveUp, chara.seMoveDown, chara.seGuard, chara.seWin };
			string se = seList[_voice - SoundTbl.VOICE_TYPE.SE_DASH];
			Log.Info( "Sound: SE " + se );
			source.clip = LoadClip( SE_PATH + se );
			source.Play();
			return;
		}
		string[][] voiceList = {
			chara.title, chara.charaSel, chara.versus, chara.atkS, chara.atkL,
			chara.dmg, chara.down, chara.dead, chara.chance, chara.pinch,
			chara.win, chara.lose, chara.draw, chara.lvUp, chara.call,
		};
		// Relies on VOICE_TYPE listing the fifteen voice kinds from TITLE in this same order.
		string[] list = voiceList[_voice - SoundTbl.VOICE_TYPE.TITLE];
		if( list == null || list.Length == 0 ) {
			return;
		}
		// Integer Random.Range excludes its upper bound, so a two-entry list gives index 0 or 1.
		string path = list[Random.Range( 0, list.Length )];
		Log.Info( "Sound: VOICE " + path );
		source.clip = LoadClip( path );
		source.Play();
	}

	public void SetVolume( string _key, float _volume )
	{
		// Only stored here; the sources pick it up on the next ResetSoundSourceVolumeAll.
		m_volumeList[_key] = _volume;
	}

	public void ResetSoundSourceVolumeAll()
	{
		m_bgmSource.volume = GetVolume( SoundTbl.VOL_BGM );
		m_seSource.volume = GetVolume( SoundTbl.VOL_SE );
		foreach( AudioSource source in m_voiceSource ) {
			source.volume = GetVolume( SoundTbl.VOL_VOICE );
		}
	}

	private float GetVolume( string _key )
	{
		float volume;
		return m_volumeList.TryGetValue( _key, out volume ) ? volume : 1.0f;
	}

	private void PlayBgmClip( string _name, bool _isLoop )
	{
		Log.Info( "Sound: BGM " + _name );
		m_bgmSource.clip = LoadClip( BGM_PATH + _name );
		m_bgmSource.loop = _isLoop;
		m_bgmSource.Play();
	}

	private AudioClip LoadClip( string _path )
	{
		AudioClip clip;
		if( !m_clipList.TryGetValue( _path, out clip ) ) {
			// A missing or non-audio resource is cached as null and is not looked up again.
			clip = Resources.Load( _path ) as AudioClip;
			m_clipList[_path] = clip;
		}
		return clip;
	}

	private IEnumerator PlaySeDelay( string _name, float _delay )
	{
		yield return new WaitForSeconds( _delay );
		PlaySe( _name );
	}
}
