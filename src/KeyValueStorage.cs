using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Values the game keeps on the device between sessions, in separate stores. Each store is a file
/// of its own under Application.persistentDataPath, read whole by Init and written whole after
/// each change: at once by SetValue, on a worker thread by SetValueAsync.
/// </summary>
public class KeyValueStorage
{
	public enum Storage
	{
		PREFERENCES,
		TUTORIAL,
		POST_TUTORIAL,
		ANALYTICS,
		STORE_OFFERS,
		TASKS,
		PROMOTION,
		HOW_TO_PLAY_PAGES,
		EVENT_REWARDS,
		EVENT_LAST_DAY_REWARDS
	}

	private const string FOLDER = "KeyValueStorage";

	private static Dictionary<Storage, KeyValueStorage> instances;

	/// <summary>
	/// The writes SetValueAsync has started and that may not have ended yet.
	/// </summary>
	private static readonly List<System.Threading.Thread> pendingWrites = new List<System.Threading.Thread>();

	private readonly string path;
	private readonly Dictionary<string, string> values;
	private readonly object fileLock = new object();

	private KeyValueStorage(string path)
	{
		this.path = path;
		values = Read(path);
	}

	/// <summary>
	/// Reads every store from disk, once the writes still under way have ended. Needed before any
	/// value is read or written.
	/// </summary>
	public static void Init()
	{
		System.Threading.Thread[] writes;
		lock (pendingWrites)
		{
			writes = pendingWrites.ToArray();
			pendingWrites.Clear();
		}
		foreach (System.Threading.Thread write in writes)
		{
			write.Join();
		}
		string folder = Path.Combine(Application.persistentDataPath, FOLDER);
		Directory.CreateDirectory(folder);
		instances = new Dictionary<Storage, KeyValueStorage>();
		foreach (Storage storage in Enum.GetValues(typeof(Storage)))
		{
			instances[storage] = new KeyValueStorage(Path.Combine(folder, storage + ".json"));
		}
	}

	public static KeyValueStorage Instance(Storage storage)
	{
		if (instances == null)
		{
			Init();
		}
		return instances[storage];
	}

	public bool Contains(string key)
	{
		lock (values)
		{
			return values.ContainsKey(key);
		}
	}

	/// <summary>
	/// The stored value, or defaultValue when the key is absent or its value doesn't read as a T.
	/// </summary>
	public T GetValue<T>(string key, T defaultValue)
	{
		string stored;
		lock (values)
		{
			if (!values.TryGetValue(key, out stored))
			{
				return defaultValue;
			}
		}
		try
		{
			Type type = typeof(T);
			if (type == typeof(string))
			{
				return (T)(object)stored;
			}
			if (type.IsEnum)
			{
				return (T)Enum.Parse(type, stored);
			}
			return (T)Convert.ChangeType(stored, type, CultureInfo.InvariantCulture);
		}
		catch (Exception e)
		{
			Log.Warning("KeyValueStorage: value of {0} is not a {1}: {2}", key, typeof(T).Name, e.Message);
			return defaultValue;
		}
	}

	public string GetValue(string key, string defaultValue)
	{
		return GetValue<string>(key, defaultValue);
	}

	public void SetValue<T>(string key, T value)
	{
		Store(key, value);
		Save();
	}

	public void SetValueAsync<T>(string key, T value)
	{
		Store(key, value);
		System.Threading.Thread write = new System.Threading.Thread(Save);
		lock (pendingWrites)
		{
			pendingWrites.RemoveAll(t => !t.IsAlive);
			pendingWrites.Add(write);
			write.Start();
		}
	}

	public void Remove(string key)
	{
		lock (values)
		{
			values.Remove(key);
		}
		Save();
	}

	public List<string> GetKeys()
	{
		lock (values)
		{
			return new List<string>(values.Keys);
		}
	}

	public void RemoveAllKeys()
	{
		lock (values)
		{
			values.Clear();
		}
		Save();
	}

	private void Store<T>(string key, T value)
	{
		string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
		lock (values)
		{
			values[key] = text;
		}
	}

	/// <summary>
	/// Writes a snapshot of the values. The snapshot is taken under the file lock, so of two
	/// writers the later one writes the newer values.
	/// </summary>
	private void Save()
	{
		lock (fileLock)
		{
			string json;
			lock (values)
			{
				json = LitJson.JsonMapper.ToJson(values);
			}
			string temp = path + ".tmp";
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(temp, json);
			File.Move(temp, path, true);
		}
	}

	private static Dictionary<string, string> Read(string path)
	{
		if (!File.Exists(path))
		{
			return new Dictionary<string, string>();
		}
		try
		{
			return LitJson.JsonMapper.ToObject<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
		}
		catch (Exception e)
		{
			Log.Error("KeyValueStorage: unable to read {0}: {1}", path, e.Message);
			return new Dictionary<string, string>();
		}
	}
}
