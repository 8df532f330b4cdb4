/// <summary>
/// 機体性能の表
/// </summary>
public class CmnSpec : Singleton<CmnSpec>
{
	// ActorSpec.TYPE の順（NO は Ichika と同じ）
	private static readonly ActorSpec[] SPEC_TBL = {
		new ActorSpec( "Ichika",	8.0f,	4.0f,	90.0f,	1000.0f ),
		new ActorSpec( "Ichika",	8.0f,	4.0f,	90.0f,	1000.0f ),
		new ActorSpec( "Houki",		7.5f,	4.5f,	85.0f,	1050.0f ),
		new ActorSpec( "Cecilia",	7.0f,	6.0f,	70.0f,	950.0f ),
		new ActorSpec( "Lingyin",	8.5f,	4.0f,	80.0f,	1000.0f ),
		new ActorSpec( "Charlotte",	7.5f,	5.0f,	75.0f,	1050.0f ),
		new ActorSpec( "Laura",		7.0f,	5.0f,	80.0f,	1100.0f ),
	};

	/// <summary>
	/// The enum's integer value indexes SPEC_TBL directly, so the TYPE order must match the table
	/// rows; a value outside 0..6 throws IndexOutOfRangeException.
	/// </summary>
	public ActorSpec GetActorSpec( ActorSpec.TYPE _type ) {
		return SPEC_TBL[ (int)_type ];
	}
}
