/// <summary>
/// 機体性能
/// </summary>
public class ActorSpec
{
	public enum TYPE
	{
		NO = 0,
		BYAKUSHIKI,
		AKATSUBAKI,
		BLUE_TEARS,
		SHENLONG,
		REVIVE,
		REGEN,
		MAX,
	}

	public string charaName = string.Empty;
	public float closedLength = 10.0f;
}
