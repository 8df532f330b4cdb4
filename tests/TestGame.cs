using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// A fresh run for each test: empty engine, empty save folder, default settings; then frames and input as the host gives them.
/// </summary>
public abstract class TestGame : IDisposable
{
	protected readonly string m_dataPath;

	protected TestGame()
	{
		m_dataPath = Path.Combine( Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString( "N" ) );
		Environment.SetEnvironmentVariable( "PERSISTENT_DATA_PATH", m_dataPath );
		Environment.SetEnvironmentVariable( "GAME_SERVER", null );
		Engine.Reset();
		PhotonRival.Reset();
		UnityEngine.Random.seed = 1;
		SceneLayouts.Register();
		CmnConfig config = new CmnConfig();
		config.playerSetting = new CmnConfig.PlayerSetting();
		config.gameSetting = new CmnConfig.GameSetting();
		config.controllerSetting = new CmnConfig.ControllerSetting();
		config.videoSetting = new CmnConfig.VideoSetting();
		config.soundSetting = new CmnConfig.SoundSetting();
		config.battleRecord = new CmnConfig.BattleRecord();
		config.battleMode = CmnConfig.BATTLE_MODE.NO;
		config.isPause = false;
		config.isBoot = false;
		config.isReplay = false;
		config.isLoginLobby = false;
		config.isDisconnectBattle = false;
		config.switchSceneName = "Menu";
		config.enemyBattleStep = 0;
		config.netRoomName = string.Empty;
		config.replayFileName = string.Empty;
	}

	public virtual void Dispose()
	{
		Engine.Reset();
		if( Directory.Exists( m_dataPath ) ) Directory.Delete( m_dataPath, true );
	}

	/// <summary>The server stand-in on a free port of this machine, with GAME_SERVER pointing at it.</summary>
	protected static Server.GameServer StartServer( string _version )
	{
		int port = FreePort();
		Server.GameServer server = new Server.GameServer( port, _version );
		server.Start();
		Environment.SetEnvironmentVariable( "GAME_SERVER", "127.0.0.1:" + port );
		return server;
	}

	protected static int FreePort()
	{
		TcpListener l = new TcpListener( IPAddress.Loopback, 0 );
		l.Start();
		int port = ( (IPEndPoint)l.LocalEndpoint ).Port;
		l.Stop();
		return port;
	}

	protected static void Frames( int n )
	{
		for( int i = 0; i < n; i++ ) Engine.Frame();
	}

	protected static void Press( KeyCode key )
	{
		Input.Press( key );
		Engine.Frame();
	}

	/// <summary>Runs frames until the condition holds; fails after max frames.</summary>
	protected static void RunUntil( Func<bool> cond, int max = 3000 )
	{
		for( int i = 0; i < max; i++ ) {
			if( cond() ) return;
			Engine.Frame();
		}
		Xunit.Assert.Fail( "condition not reached in " + max + " frames" );
	}
}
