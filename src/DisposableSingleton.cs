using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// A MonoBehaviour of which one instance lives in a scene that holds it (the battle's managers): instance is
/// that one, and null in a scene without it (callers outside the battle check for null), once it is destroyed,
/// or once DisposableSingletonManager removes it as the scene leaves.
/// </summary>
public class DisposableSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null && !DisposableSingletonManager.IsDisposing())
			{
				_instance = FindObjectOfType<T>();
				if (_instance != null)
				{
					DisposableSingletonManager.Register(_instance);
				}
			}
			return _instance;
		}
	}

	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
			DisposableSingletonManager.Register(this);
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
