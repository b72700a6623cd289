using UnityEngine;

/// <summary>
/// A MonoBehaviour of which one instance lives for the whole game: the first use of instance creates it on
/// a GameObject of its own, kept across scene loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static bool creating;

	public static T instance
	{
		get
		{
			if (_instance == null && !creating)
			{
				creating = true;
				T found = FindObjectOfType<T>();
				if (found == null)
				{
					GameObject go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					found = go.AddComponent<T>();
				}
				_instance = found;
				creating = false;
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
	}

	protected virtual void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
