public class MenuSubTbl
{
	public enum ARENA { TOURNAMENT, PRACTICE, MAX }
	public enum STAND { REPLAY, DEMO, MAX }
	public class Sub
	{
		public string[] sprNames;
		public int max;
	}
	public static readonly Sub[] subMenuTbl = new Sub[0];
}
