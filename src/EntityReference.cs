using UnityEngine;

/// <summary>
/// Sits on an entity's colliders and names the entity they belong to, so whatever a collider touches
/// can tell which entity it is.
/// </summary>
public class EntityReference : MonoBehaviour
{
	[SerializeField]
	private Entity _entity;

	public Entity entity
	{
		get
		{
			if (_entity == null)
			{
				_entity = GetComponentInParent<Entity>();
			}
			return _entity;
		}
		set
		{
			_entity = value;
		}
	}
}
