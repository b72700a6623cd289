using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Helpers the game calls as methods of numbers, collections and scene objects.
/// </summary>
public static class Extensions
{
	public static int FloorToInt(this float value)
	{
		return Mathf.FloorToInt(value);
	}

	public static int CeilToInt(this float value)
	{
		return Mathf.CeilToInt(value);
	}

	/// <summary>
	/// The value rounded down to that many decimals: 1.239 with 2 gives 1.23.
	/// </summary>
	public static float TruncateUsingFloor(this float value, int decimals)
	{
		float scale = Mathf.Pow(10f, decimals);
		return Mathf.Floor(value * scale) / scale;
	}

	/// <summary>
	/// True when every bit of flag is set in the value.
	/// </summary>
	public static bool Has<T>(this T value, T flag) where T : struct, IConvertible
	{
		long flagBits = Convert.ToInt64(flag);
		return (Convert.ToInt64(value) & flagBits) == flagBits;
	}

	/// <summary>
	/// The key's value, or the type's default when the dictionary or the key is missing.
	/// </summary>
	public static TValue TryGetValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
	{
		return TryGetValueDefault(dictionary, key, default(TValue));
	}

	/// <summary>
	/// The same, for a table keyed by id whose value type the caller names.
	/// </summary>
	public static TValue TryGetValue<TValue>(this IDictionary<string, TValue> dictionary, string key)
	{
		return TryGetValueDefault(dictionary, key, default(TValue));
	}

	/// <summary>
	/// The key's value, or defaultValue when the dictionary or the key is missing.
	/// </summary>
	public static TValue TryGetValueDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
	{
		TValue value;
		if (dictionary == null || key == null || !dictionary.TryGetValue(key, out value))
		{
			return defaultValue;
		}
		return value;
	}

	/// <summary>
	/// An element picked at random; the default for a null or empty list.
	/// </summary>
	public static T GetRandomElement<T>(this IList<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	/// <summary>
	/// A value picked at random; the default for a null or empty dictionary.
	/// </summary>
	public static TValue GetRandomElement<TKey, TValue>(this IDictionary<TKey, TValue> dictionary)
	{
		if (dictionary == null || dictionary.Count == 0)
		{
			return default(TValue);
		}
		return new List<TValue>(dictionary.Values)[UnityEngine.Random.Range(0, dictionary.Count)];
	}

	/// <summary>
	/// An element picked with a chance proportional to its weight (negative weights count as 0).
	/// When every weight is 0 any element may be picked; the default for no elements.
	/// </summary>
	public static T Random<T>(this IEnumerable<T> items, Func<T, int> weight)
	{
		List<T> list = new List<T>(items);
		if (list.Count == 0)
		{
			return default(T);
		}

		int[] weights = new int[list.Count];
		int total = 0;
		for (int i = 0; i < list.Count; i++)
		{
			weights[i] = Mathf.Max(0, weight(list[i]));
			total += weights[i];
		}
		if (total == 0)
		{
			return list[UnityEngine.Random.Range(0, list.Count)];
		}

		int pick = UnityEngine.Random.Range(0, total);
		for (int i = 0; i < list.Count; i++)
		{
			if (pick < weights[i])
			{
				return list[i];
			}
			pick -= weights[i];
		}
		return list[list.Count - 1];
	}

	/// <summary>
	/// Makes child a child of parent at its origin, unrotated and unscaled; a layer other than -1
	/// is then set on the child and everything below it.
	/// </summary>
	/// <summary>
	/// Whether the camera draws anything: it is enabled and its viewport covers part of the screen.
	/// </summary>
	public static bool OnScreen(this Camera camera)
	{
		Rect view = camera.rect;
		return camera.enabled && view.width > 0f && view.height > 0f && view.Overlaps(new Rect(0f, 0f, 1f, 1f));
	}

	public static void MakeChild(this Transform parent, Transform child, int layer = -1)
	{
		child.SetParent(parent, false);
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
		if (layer != -1)
		{
			child.gameObject.SetLayerOnAllRecursive(layer);
		}
	}

	public static void AddLocalPosition(this Transform transform, Vector3 offset)
	{
		transform.localPosition += offset;
	}

	/// <summary>
	/// Destroys every child of the transform (at the end of the frame, as Destroy does).
	/// </summary>
	public static void DestroyChildren(this Transform transform)
	{
		foreach (Transform child in transform)
		{
			Object.Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Activates or deactivates the object's direct children.
	/// </summary>
	public static void SetChildrenActive(this GameObject gameObject, bool active)
	{
		foreach (Transform child in gameObject.transform)
		{
			child.gameObject.SetActive(active);
		}
	}

	/// <summary>
	/// The object's path in the scene, from its root: "Root/Parent/Object".
	/// </summary>
	public static string PathName(this GameObject gameObject)
	{
		StringBuilder path = new StringBuilder(gameObject.name);
		for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
		{
			path.Insert(0, parent.name + "/");
		}
		return path.ToString();
	}

	public static void SetLayerOnAllRecursive(this GameObject gameObject, int layer)
	{
		gameObject.layer = layer;
		foreach (Transform child in gameObject.transform)
		{
			child.gameObject.SetLayerOnAllRecursive(layer);
		}
	}

	/// <summary>
	/// The components of the object and of everything below it, active or not, that implement T.
	/// </summary>
	public static List<T> GetAllInterfaces<T>(this GameObject gameObject) where T : class
	{
		List<T> found = new List<T>();
		foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
		{
			T item = behaviour as T;
			if (item != null)
			{
				found.Add(item);
			}
		}
		return found;
	}
}
