/*
 * Defines each tournament's rival order. Each rival array holds five distinct actor types in fight
 * order, and rivalTbls wraps them in Tournament objects so an index selects one list.
 */
using UnityEngine;

// 順番は　トーナメント番号/CmnConfig.ACTOR　の１
public class BattleTournamentTbl
{
	public class Tournament
	{
		public ActorSpec.TYPE[] rivalTbl;

		/// <summary>
		/// Keeps the array reference rather than a copy, so each entry shares its contents with the
		/// static array above.
		/// </summary>
		public Tournament( ActorSpec.TYPE[] _tbl )
		{
			rivalTbl = _tbl;
		}
	}

	public static readonly ActorSpec.TYPE[] rivalIchikaTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.BLUE_TEARS,
		ActorSpec.TYPE.SHENLONG,
		ActorSpec.TYPE.REVIVE,
		ActorSpec.TYPE.REGEN,
		ActorSpec.TYPE.AKATSUBAKI,
	};

	public static readonly ActorSpec.TYPE[] rivalHoukiTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.REVIVE,
		ActorSpec.TYPE.REGEN,
		ActorSpec.TYPE.SHENLONG,
		ActorSpec.TYPE.BLUE_TEARS,
		ActorSpec.TYPE.BYAKUSHIKI,
	};

	public static readonly ActorSpec.TYPE[] rivalCeciliaTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.BYAKUSHIKI,
		ActorSpec.TYPE.REVIVE,
		ActorSpec.TYPE.REGEN,
		ActorSpec.TYPE.AKATSUBAKI,
		ActorSpec.TYPE.SHENLONG,
	};

	public static readonly ActorSpec.TYPE[] rivalLingyinTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.REVIVE,
		ActorSpec.TYPE.BYAKUSHIKI,
		ActorSpec.TYPE.BLUE_TEARS,
		ActorSpec.TYPE.REGEN,
		ActorSpec.TYPE.AKATSUBAKI,
	};

	public static readonly ActorSpec.TYPE[] rivalCharlotteTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.AKATSUBAKI,
		ActorSpec.TYPE.BLUE_TEARS,
		ActorSpec.TYPE.BYAKUSHIKI,
		ActorSpec.TYPE.SHENLONG,
		ActorSpec.TYPE.REGEN,
	};

	public static readonly ActorSpec.TYPE[] rivalLauraTbl = new ActorSpec.TYPE[] {
		ActorSpec.TYPE.BLUE_TEARS,
		ActorSpec.TYPE.SHENLONG,
		ActorSpec.TYPE.AKATSUBAKI,
		ActorSpec.TYPE.BYAKUSHIKI,
		ActorSpec.TYPE.REVIVE,
	};

	/// <summary>
	/// Index 0 is null, and entries 1 to 6 follow the arrays above. For example,
	/// rivalTbls[3].rivalTbl is rivalCeciliaTbl, whose first rival is BYAKUSHIKI.
	/// </summary>
	public static readonly Tournament[] rivalTbls = new Tournament[] {
		null,
		new Tournament( rivalIchikaTbl ),
		new Tournament( rivalHoukiTbl ),
		new Tournament( rivalCeciliaTbl ),
		new Tournament( rivalLingyinTbl ),
		new Tournament( rivalCharlotteTbl ),
		new Tournament( rivalLauraTbl ),
	};
}
