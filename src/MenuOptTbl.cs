public class MenuOptTbl
{
	public enum MODE { GAME, CONTROLLER, VIDEO, SOUND, MAX }
}
