/*
 * Exercises actor combat and AI on two actors built from one prefab, without loading a scene.
 * MakePair cross-links the actors as each other's enemy and places them facing each other 20 units
 * apart. Exec advances one step in a fixed order: every actor runs Exec, then every actor runs
 * ResetInput, then the engine frame runs. Tests set input flags just before an Exec call so that
 * step's actor logic sees them.
 */
using UnityEngine;
using Xunit;

public class ActorTests : TestGame
{
	// 対戦と同じ並び：0 は z=10 で 180 度、1 は z=-10 で 0 度（向かい合って 20 離れる）
	static ActorController[] MakePair( ActorInput.TYPE _type0, ActorInput.TYPE _type1 )
	{
		GameObject prefab = (GameObject)Resources.Load( "Prefabs/Actors/ActorBasePrefab" );
		ActorController[] ac = new ActorController[ 2 ];
		for( int ii=0; ii<2; ii++ ) {
			ac[ ii ] = ( (GameObject)Object.Instantiate( prefab ) ).GetComponent<ActorController>();
			ac[ ii ].userId = ii + 1;
		}
		ac[ 0 ].inputType = _type0;
		ac[ 1 ].inputType = _type1;
		for( int ii=0; ii<2; ii++ ) {
			// Enemy links are wired by index: actor 0 targets 1, actor 1 targets 0, and each also
			// caches the other's ActorState.
			ac[ ii ].enemyController = ac[ 1 - ii ];
			ac[ ii ].enemyState = ac[ 1 - ii ].GetComponent<ActorState>();
			ac[ ii ].SetReady( ActorSpec.TYPE.BYAKUSHIKI );
			ac[ ii ].beginPosition = new Vector3( 0, 0.5f, ii == 0 ? 10 : -10 );
			ac[ ii ].beginRotation = new Vector3( 0, ii == 0 ? 180 : 0, 0 );
			ac[ ii ].SetReset();
			ac[ ii ].SetBegin();
		}
		return ac;
	}

	static void Exec( ActorController[] _ac )
	{
		foreach( ActorController ac in _ac ) ac.Exec();
		foreach( ActorController ac in _ac ) ac.ResetInput();
		Engine.Frame();
	}

	[Fact]
	public void AttackHitsOnlyWithinRange()
	{
		ActorController[] ac = MakePair( ActorInput.TYPE.DEBUG, ActorInput.TYPE.NO );
		// The target is actor 0, the DEBUG side, and actor 1 does the attacking. A shieldRate of
		// 1.0 is read as untouched.
		ActorState enemy = ac[ 0 ].GetComponent<ActorState>();

		// 20 離れていれば外れ
		ac[ 1 ].input.atkL = true;
		Exec( ac );
		Assert.Equal( 1.0f, enemy.shieldRate );

		// 届く距離なら当たって被ダメージ
		for( int ii=0; ii<60; ii++ ) {
			Exec( ac );
		}
		// Moving actor 1 from z=-10 to z=7 puts it 3 units from actor 0 at z=10. The test expects
		// that distance to be within reach.
		ac[ 1 ].transform.localPosition = new Vector3( 0, 0.5f, 7 );
		ac[ 1 ].input.atkL = true;
		Exec( ac );
		Assert.True( enemy.shieldRate < 1.0f );
		Assert.Equal( ActorState.STATE.DAMAGE, enemy.state );
	}

	[Fact]
	public void AiClosesInAndAttacks()
	{
		ActorController[] ac = MakePair( ActorInput.TYPE.AI, ActorInput.TYPE.DEBUG );
		// 横を向いていても相手へ向き直って近づく
		ac[ 0 ].transform.localEulerAngles = new Vector3( 0, 90, 0 );
		ActorState enemy = ac[ 1 ].GetComponent<ActorState>();
		// The loop stops at the first shield loss or after 600 steps, whichever comes first.
		for( int ii=0; ii<10*60 && enemy.shieldRate == 1.0f; ii++ ) {
			Exec( ac );
		}
		Assert.True( enemy.shieldRate < 1.0f );
		// Starting 20 apart, the AI is expected to finish no more than 4 units from its target.
		Assert.True( Vector3.Distance( ac[ 0 ].transform.position, ac[ 1 ].transform.position ) <= 4.0f );
	}
}
