using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// A MonoBehaviour of which one instance lives in the current scene: created on first use, and gone (instance
/// is null) once it is destroyed or DisposableSingletonManager removes it as the scene leaves.
/// </summary>
public class DisposableSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static bool creating;

	public static T instance
	{
		get
		{
			if (_instance == null && !creating && !DisposableSingletonManager.IsDisposing())
			{
				creating = true;
				T found = FindObjectOfType<T>();
				_instance = found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
				DisposableSingletonManager.Register(_instance);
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
