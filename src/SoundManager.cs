using UnityEngine;

/// <summary>
/// サウンド管理
/// </summary>
public class SoundManager : MonoSingleton<SoundManager>
{
	public bool isReady { get { return true; } }
	public bool isPlayingBgm { get { return false; } }
	public void PreLoad( SoundTbl.TYPE _type ) { }
	public void PlayBgm( SoundTbl.BGM _bgm ) { }
	public void StopBgm() { }
	public void PauseBgm( bool _isPause ) { }
	public void PlaySe( string _name ) { }
	public void PlaySe( string _name, float _delay ) { }
	public void PlayVoice( ActorSpec.TYPE _type, SoundTbl.VOICE_TYPE _voice, int _player ) { }
	public void SetVolume( string _key, float _volume ) { }
	public void ResetSoundSourceVolumeAll() { }
}
