/// <summary>
/// 機体性能の表
/// </summary>
public class CmnSpec : Singleton<CmnSpec>
{
	public ActorSpec GetActorSpec( ActorSpec.TYPE _type ) { return new ActorSpec(); }
}
