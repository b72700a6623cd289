using UnityEngine;

/// <summary>
/// The frame every entity is built on: the proxy that loads its art, the containers for its
/// particles, colliders, actions and skills, the anchor for its health display and the hero
/// selection ring. Parts the template doesn't wire are made here, under the names the entities look
/// them up by ("Transformer/Colliders/MainCollider", "Transformer/Colliders/RangeDetector").
/// </summary>
public class EntityPrefabBehaviour : MonoBehaviour
{
	public PrefabProxy prefabProxy;
	public Transform particlesContainer;
	public Transform colliders;
	public Transform actionsContainer;
	public Transform skills;
	public Transform characterDisplay;
	public GameObject heroSelector;

	void Awake()
	{
		Transform transformer = GetOrCreateChild(transform, "Transformer");

		if (colliders == null)
		{
			colliders = GetOrCreateChild(transformer, "Colliders");
		}

		Transform mainCollider = GetOrCreateChild(colliders, "MainCollider");
		if (mainCollider.GetComponent<Collider>() == null)
		{
			SphereCollider sphere = mainCollider.gameObject.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
		}
		if (mainCollider.GetComponent<EntityReference>() == null)
		{
			mainCollider.gameObject.AddComponent<EntityReference>();
		}

		Transform rangeDetector = GetOrCreateChild(colliders, "RangeDetector");
		if (rangeDetector.GetComponent<RangeDetector>() == null)
		{
			rangeDetector.gameObject.AddComponent<RangeDetector>();
		}

		if (prefabProxy == null)
		{
			GameObject prefabGameObject = GetOrCreateChild(transformer, "Prefab").gameObject;
			if (prefabGameObject.GetComponent<PrefabInflator>() == null)
			{
				prefabGameObject.AddComponent<PrefabInflator>();
			}
			prefabProxy = prefabGameObject.GetComponent<PrefabProxy>();
			if (prefabProxy == null)
			{
				prefabProxy = prefabGameObject.AddComponent<PrefabProxy>();
			}
		}

		if (particlesContainer == null)
		{
			particlesContainer = GetOrCreateChild(transformer, "Particles");
		}

		if (characterDisplay == null)
		{
			characterDisplay = GetOrCreateChild(transformer, "CharacterDisplay");
		}

		if (heroSelector == null)
		{
			heroSelector = GetOrCreateChild(transformer, "HeroSelector").gameObject;
			heroSelector.SetActive(false);
		}

		if (actionsContainer == null)
		{
			actionsContainer = GetOrCreateChild(transform, "Actions");
		}

		if (skills == null)
		{
			skills = GetOrCreateChild(transform, "Skills");
		}
	}

	private static Transform GetOrCreateChild(Transform parent, string childName)
	{
		Transform child = parent.FindChild(childName);
		if (child != null)
		{
			return child;
		}

		GameObject childObject = new GameObject(childName);
		childObject.transform.parent = parent;
		childObject.transform.localPosition = Vector3.zero;
		childObject.transform.localRotation = Quaternion.identity;
		childObject.transform.localScale = Vector3.one;
		childObject.layer = parent.gameObject.layer;
		return childObject.transform;
	}
}
