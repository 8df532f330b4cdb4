/*
 * Records every player's input each frame into a list of rounds when the battle mode isn't REPLAY.
 * In REPLAY it loads a file and hands those inputs back by round and frame. SetBegin must come
 * first: it starts with one empty round and, when replaying, reads the file and copies the bodies
 * and round count into CmnConfig. After that Record or Play runs once per frame,
 * SetRecordNextRound between rounds, and Save at the end. The file holds five head ints and the
 * round count, then for each round its frame count, and for each frame its input count and inputs.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// リプレイの記録と再生
/// </summary>
public class BattleReplay : CmnBase
{
	/// <summary>
	/// 再生に必要な対戦の情報
	/// </summary>
	public class Head
	{
		public int stageNum;						// ステージ番号
		public int bgmNum;							// バトルBGM
		public ActorSpec.TYPE actorTypeMyself;		// プレイヤー0のボディ（再生時は自分）
		public ActorSpec.TYPE actorTypeEnemy;		// プレイヤー1のボディ（再生時は相手）
		public int roundMax;						// セット数
	}

	/// <summary>
	/// リプレイファイルの中身
	/// </summary>
	public class Data
	{
		public Head head = new Head();
		// ラウンド毎、フレーム毎の各プレイヤーの入力（プレイヤーリストの順）
		public List<List<ActorInput[]>> roundList = new List<List<ActorInput[]>>();

		/// <summary>
		/// ファイルへ書く（情報、ラウンド数、ラウンド毎にフレーム数と各プレイヤーの入力）
		/// </summary>
		public void Write( string _path ) {
			// File.Create replaces any file already at the path.
			using( BinaryWriter writer = new BinaryWriter( File.Create( _path ) ) ) {
				writer.Write( head.stageNum );
				writer.Write( head.bgmNum );
				writer.Write( (int)head.actorTypeMyself );
				writer.Write( (int)head.actorTypeEnemy );
				writer.Write( head.roundMax );
				writer.Write( roundList.Count );
				foreach( List<ActorInput[]> round in roundList ) {
					writer.Write( round.Count );
					foreach( ActorInput[] frame in round ) {
						writer.Write( frame.Length );
						// A missing input is written as a neutral one, so each frame keeps its
						// byte layout and Read never returns null entries.
						foreach( ActorInput input in frame ) {
							( input ?? new ActorInput() ).Write( writer );
						}
					}
				}
			}
		}

		/// <summary>
		/// ファイルから読む
		/// </summary>
		public static Data Read( string _path ) {
			Data data = new Data();
			using( BinaryReader reader = new BinaryReader( File.OpenRead( _path ) ) ) {
				data.head.stageNum = reader.ReadInt32();
				data.head.bgmNum = reader.ReadInt32();
				data.head.actorTypeMyself = (ActorSpec.TYPE)reader.ReadInt32();
				data.head.actorTypeEnemy = (ActorSpec.TYPE)reader.ReadInt32();
				data.head.roundMax = reader.ReadInt32();
				for( int round = reader.ReadInt32(); round > 0; round-- ) {
					List<ActorInput[]> frameList = new List<ActorInput[]>();
					for( int frame = reader.ReadInt32(); frame > 0; frame-- ) {
						// Each frame's array is sized by the count stored with it.
						ActorInput[] inputs = new ActorInput[ reader.ReadInt32() ];
						for( int ii=0; ii<inputs.Length; ii++ ) {
							inputs[ ii ] = ActorInput.Read( reader );
						}
						frameList.Add( inputs );
					}
					data.roundList.Add( frameList );
				}
			}
			return data;
		}
	}

	public static readonly string FOLDER_NAME = "Replay";		// 保存フォルダ
	public static readonly string FILE_EXT = ".rep";			// 拡張子

	private Data m_data = new Data();		// 記録中または再生中のリプレイ
	private int m_roundNum;					// 再生中のラウンド
	private int m_frameNum;					// 再生中のフレーム

	/// <summary>
	/// 保存フォルダ
	/// </summary>
	public static string folder {
		get { return Path.Combine( Application.persistentDataPath, FOLDER_NAME ); }
	}

	private bool isReplay {
		get { return CmnConfig.GetInstance().battleMode == CmnConfig.BATTLE_MODE.REPLAY; }
	}

	//-------------------------------------------------------------------------

	/// <summary>
	/// 記録または再生の開始
	/// </summary>
	public void SetBegin() {
		m_data = new Data();
		// Both modes start with one empty round so Record always has a last round to add to.
		m_data.roundList.Add( new List<ActorInput[]>() );
		m_roundNum = 0;
		m_frameNum = 0;
		if( isReplay == false ) {
			return;
		}
		// replayFileName は保存フォルダ内の名前（フルパスでもよい）
		string path = Path.Combine( folder, CmnConfig.GetInstance().replayFileName );
		Assert( File.Exists( path ), "Replay file not found. [" + path + "]" );
		// With no file the data stays as one empty round, so GetReplayPlayer returns null and
		// replayed actors idle.
		if( File.Exists( path ) == false ) {
			return;
		}
		m_data = Data.Read( path );
		Log.Info( "Replay : " + path );
		// 再生時はプレイヤー0が自分になる（SetPlayerList）
		CmnConfig.GetInstance().actorTypeMyself = m_data.head.actorTypeMyself;
		CmnConfig.GetInstance().actorTypeEnemy = m_data.head.actorTypeEnemy;
		CmnConfig.GetInstance().battleRoundMax = m_data.head.roundMax;
		// 終わったらメニューのリプレイ一覧へ戻る
		CmnConfig.GetInstance().isReplay = true;
	}

	/// <summary>
	/// このフレームの入力を記録する
	/// </summary>
	public void Record( float _remainTime, List<ActorController> _players ) {
		if( isReplay == true ) {
			return;
		}
		ActorInput[] frame = new ActorInput[ _players.Count ];
		for( int ii=0; ii<_players.Count; ii++ ) {
			// Inputs are cloned so later changes to a player's input don't alter the stored frame.
			frame[ ii ] = ( _players[ ii ].input != null ) ? _players[ ii ].input.Clone() : null;
		}
		m_data.roundList[ m_data.roundList.Count - 1 ].Add( frame );
		// Rewritten each frame from players 0 and 1, so Record needs at least two players.
		m_data.head.actorTypeMyself = _players[ 0 ].actorType;
		m_data.head.actorTypeEnemy = _players[ 1 ].actorType;
	}

	/// <summary>
	/// 再生を1フレーム進める
	/// </summary>
	public void Play( List<ActorController> _players ) {
		if( isReplay == true ) {
			// Only the frame counter moves; while recording this does nothing.
			m_frameNum++;
		}
	}

	/// <summary>
	/// 再生中のこのフレームのプレイヤーの入力（再生中でないか記録の終わりを過ぎたら null）
	/// </summary>
	public ActorInput GetReplayPlayer( int _index ) {
		if( ( isReplay == false ) || ( m_roundNum >= m_data.roundList.Count ) ) {
			return null;
		}
		List<ActorInput[]> round = m_data.roundList[ m_roundNum ];
		// _index must be below the stored frame's input count; the clone keeps the actor from
		// changing stored data.
		if( ( m_frameNum >= round.Count ) || ( round[ m_frameNum ][ _index ] == null ) ) {
			return null;
		}
		return round[ m_frameNum ][ _index ].Clone();
	}

	/// <summary>
	/// 次のラウンドへ
	/// </summary>
	public void SetRecordNextRound() {
		if( isReplay == true ) {
			// Replay moves to frame 0 of the next stored round; recording appends a new empty
			// round, so after SetBegin and two calls there are three.
			m_roundNum++;
			m_frameNum = 0;
		} else {
			m_data.roundList.Add( new List<ActorInput[]>() );
		}
	}

	/// <summary>
	/// 対戦をファイルに保存する
	/// </summary>
	public void Save() {
		if( isReplay || ( CmnConfig.GetInstance().gameSetting.isSaveReplay == false ) ) {
			return;
		}
		CmnConfig.BattleRecord battleRecord = CmnConfig.GetInstance().battleRecord;
		m_data.head.stageNum = battleRecord.stageNum;
		m_data.head.bgmNum = (int)battleRecord.bgmNum;
		m_data.head.roundMax = CmnConfig.GetInstance().battleRoundMax;
		Directory.CreateDirectory( folder );
		// 日時とキャラで名前をつけるので、名前順が新しい順になる
		string fileName = DateTime.Now.ToString( "yyyyMMdd_HHmmssfff" ) + "_" + m_data.head.actorTypeMyself + "_" + m_data.head.actorTypeEnemy + FILE_EXT;
		m_data.Write( Path.Combine( folder, fileName ) );
		Log.Info( "Replay saved : " + fileName );
	}

	/// <summary>
	/// 再生中のリプレイの情報
	/// </summary>
	public Head GetPlayHead() {
		// Returns the live head object, so changes to it reach what Save writes.
		return m_data.head;
	}
}
