/*
 * Base target strategy that stores the owning character in self; both hooks do nothing unless
 * overridden.
 */
namespace Behaviours.TargetBehaviour
{
	public class BaseTargetBehaviourComponent
	{
		protected CharacterEntity self;
		public BaseTargetBehaviourComponent(CharacterEntity entity)
		{
			self = entity;
		}
		public virtual void SearchForTarget() {}
		public virtual void UpdateCurrentTarget() {}
	}
}
