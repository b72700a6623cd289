public class AttackEventNotifierService : DisposableSingleton<AttackEventNotifierService>
{
	public enum EventType { Miss, Critic }
}
