public class ActorState : CmnBase
{
}
