public class ActorInput
{
	public enum TYPE { NO, USER, AI, REPLAY, DEBUG }
	public ActorInput Clone() { return (ActorInput)MemberwiseClone(); }
}
