using System;
using System.Collections.Generic;

/// <summary>
/// Callbacks kept under a key (such as the receiver's instance id), so each receiver is added once and
/// removed by its key; all of them are called with a value, in the order they were added.
/// </summary>
public class GenericCallbackListManager<T>
{
	private readonly List<KeyValuePair<int, Action<T>>> receivers = new List<KeyValuePair<int, Action<T>>>();

	public void AddReceiver(int index, Action<T> callback)
	{
		RemoveReceiver(index);
		receivers.Add(new KeyValuePair<int, Action<T>>(index, callback));
	}

	public void RemoveReceiver(int index)
	{
		receivers.RemoveAll(r => r.Key == index);
	}

	public void ExecuteReceiverCallbacks(T value)
	{
		foreach (KeyValuePair<int, Action<T>> receiver in receivers.ToArray())
		{
			receiver.Value(value);
		}
	}
}
