/// <summary>
/// 機体性能
/// </summary>
public class ActorSpec
{
	public enum TYPE
	{
		/// <summary>
		/// NO is the spec an ActorController uses until SetReady picks a body.
		/// </summary>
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
	public float closedLength = 10.0f;		// 接近とみなす距離（ロックオン、カメラ）
	public float speed = 8.0f;				// 移動速度（m/秒）
	public float turnSpeed = 120.0f;		// 旋回速度（度/秒）
	public float atkRange = 4.0f;			// 攻撃の届く距離
	public float atkDamage = 80.0f;			// 攻撃1回のダメージ（中攻撃は1.5倍）
	public float atkInterval = 0.5f;		// 攻撃の間隔（秒）
	public float shieldMax = 1000.0f;		// 最大シールド

	/// <summary>
	/// Only name, speed, reach, damage and shield come from the arguments; closedLength, turnSpeed
	/// and atkInterval keep 10, 120 and 0.5.
	/// </summary>
	public ActorSpec( string _charaName, float _speed, float _atkRange, float _atkDamage, float _shieldMax ) {
		charaName = _charaName;
		speed = _speed;
		atkRange = _atkRange;
		atkDamage = _atkDamage;
		shieldMax = _shieldMax;
	}
}
