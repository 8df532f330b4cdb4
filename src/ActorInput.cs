public class ActorInput
{
	public enum TYPE { NO, USER, AI, REPLAY, DEBUG }
}
