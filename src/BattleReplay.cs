using System.Collections.Generic;

public class BattleReplay : CmnBase
{
	public class Head
	{
		public int stageNum;
		public int bgmNum;
	}
	public void SetBegin() { }
	public void Record( float _remainTime, List<ActorController> _players ) { }
	public void Play( List<ActorController> _players ) { }
	public ActorInput GetReplayPlayer( int _index ) { return null; }
	public void SetRecordNextRound() { }
	public void Save() { }
	public Head GetPlayHead() { return new Head(); }
}
