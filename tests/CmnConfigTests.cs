/*
 * Checks scene switching by name and a save-and-reload of CmnConfig across a simulated restart.
 * The save test writes settings, resets the engine, replaces the in-memory settings objects and
 * fetches the instance again. The values it then sees can only come from the save file. Writing a
 * different string under the version tag makes the next load fall back to defaults.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CmnConfigTests : TestGame
{
	[Fact]
	public void SwitchSceneLoadsTheNamedScene()
	{
		CmnConfig.GetInstance().switchSceneName = "Ending";
		Engine.Load( "Switch" );
		Frames( 2 );
		Assert.Equal( "Ending", Application.loadedLevelName );
		Assert.Null( GameObject.Find( "SwitchController" ) );
	}

	[Fact]
	public void SaveDataComesBackAndAnotherVersionStartsFresh()
	{
		CmnConfig config = CmnConfig.GetInstance();
		config.playerSetting.name = "Tester";
		config.playerSetting.exp = 250;
		config.playerSetting.trophyList[3] = true;
		config.soundSetting.bgmVolume = 2;
		config.Save();
		string file = Path.Combine( m_dataPath, "IsSave.dat" );
		// The player name must not appear as plain text in the saved file.
		Assert.DoesNotContain( "Tester", File.ReadAllText( file ) );

		// 次の起動
		Engine.Reset();
		config.playerSetting = new CmnConfig.PlayerSetting();
		config.soundSetting = new CmnConfig.SoundSetting();
		config = CmnConfig.GetInstance();
		Assert.Equal( "Tester", config.playerSetting.name );
		// Level 3 is derived from the saved 250 experience.
		Assert.Equal( 3, config.playerSetting.level );
		Assert.True( config.playerSetting.trophyList[3] );
		Assert.Equal( 2, config.soundSetting.bgmVolume );

		// 別バージョンのセーブデータは読まない
		ES2Settings settings = new ES2Settings( "IsSave.dat?tag=mySetingsTag" ) { encrypt = true, encryptionPassword = "ENCRYPTION_PASSWORD" };
		ES2.Save( "0.99", "IsSave.dat?tag=SaveDataVersion", settings );
		Engine.Reset();
		config.playerSetting = new CmnConfig.PlayerSetting();
		config = CmnConfig.GetInstance();
		Assert.Equal( CmnConfig.PLAYER_NAME_DEF, config.playerSetting.name );
		Assert.Equal( 61, config.playerSetting.trophyList.Count );
		Assert.False( config.playerSetting.trophyList[3] );
	}
}
