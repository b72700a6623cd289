/* ExistsKvsKeyReference.cs
 * Generic script to display objects based on kvs key existance
*/

using UnityEngine;

/*
*--------------------------------------------------------------------------------------------------------------------------
* Public class ExistsKvsKeyReference: Handles active objects based on existance of kvs keys
*--------------------------------------------------------------------------------------------------------------------------
*/
public class ExistsKvsKeyReference : MonoBehaviour
{
	/// <summary>
	/// Shows referenceObject until the stored key meets the condition, then hides it.
	/// </summary>
	public enum ConditionType { EXISTS, DOESNT_EXISTS}

	public KeyValueStorage.Storage storageType;
	public string keyToCheck;
	public ConditionType conditionType = ConditionType.EXISTS;

	/*!> @brief Object being shown */
	[Tooltip("Shows reference object until the condition is meet")]
	public GameObject referenceObject;
	/*!> @brief Controls if the script stops checking after the condition is matched */
	public bool disableCheckOnComplete = true;
	
	private KeyValueStorage kvs;

	private void Awake()
	{
		// Starts hidden so the object does not appear before the first Update has checked the key.
		referenceObject.SetActive(false);
	}

	/*
	*--------------------------------------------------------------------------------------------------------------------------
	* void Start(): Inits kvs variable
	*--------------------------------------------------------------------------------------------------------------------------
	*/
	private void Start()
	{
		// kvs is set in Start, so Update (which runs after Start) never sees it null.
		kvs = KeyValueStorage.Instance(storageType);
	}

	/*
	*--------------------------------------------------------------------------------------------------------------------------
	* void Update(): Checks kvs existance base on condition type
	*--------------------------------------------------------------------------------------------------------------------------
	*/
	void Update()
	{
		bool result = false;

		switch (conditionType) 
		{
		case ConditionType.EXISTS:
			result = kvs.Contains (keyToCheck);
			break;
		case ConditionType.DOESNT_EXISTS:
			result = !kvs.Contains (keyToCheck);
			break;
		default:
			break;
		}

		// The object is active while the condition is unmet and hidden once it holds.
		referenceObject.SetActive (!result);

		if (result && disableCheckOnComplete) {
			// Destroys only this component; the object stays hidden because SetActive(false)
			// already ran this frame.
			Destroy(this);
		}
	}
}
