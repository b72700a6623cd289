using System;

/// <summary>
/// A collider listener that hands what it sees to whoever subscribes.
/// </summary>
public class SimpleColliderListener : ColliderListener
{
	public event Action<Entity> onTriggerEnter;
	public event Action<Entity> onTriggerStay;
	public event Action<Entity> onTriggerExit;

	/// <summary>
	/// Moves the collider to the entities' depth when it starts, so it meets them whatever depth it
	/// was placed at.
	/// </summary>
	public bool updateZPositionOnStart;

	void Start()
	{
		if (updateZPositionOnStart)
		{
			transform.position = VectorUtils.GetEntityPosition3D(VectorUtils.GetPosition2D(transform.position));
		}
	}

	protected override void OnEntityEnter(Entity entity)
	{
		if (onTriggerEnter != null)
		{
			onTriggerEnter(entity);
		}
	}

	protected override void OnEntityStay(Entity entity)
	{
		if (onTriggerStay != null)
		{
			onTriggerStay(entity);
		}
	}

	protected override void OnEntityExit(Entity entity)
	{
		if (onTriggerExit != null)
		{
			onTriggerExit(entity);
		}
	}
}
