using System;
using System.Collections;
using System.Collections.Generic;
using BridaFen.Common.Singleton;

/// <summary>
/// A second HTTP queue, for downloads that may take long (such as a new data model): they go one at
/// a time beside the NetworkQueue, so they never hold up the game's calls.
/// </summary>
public class LowPriorityQueue : Singleton<LowPriorityQueue>
{
	class Entry
	{
		public NetworkQueue.Request request;
		public Action<NetworkQueue.Response> callback;
	}

	readonly Queue<Entry> pending = new Queue<Entry>();
	bool sending;

	public void Send(NetworkQueue.Request request, Action<NetworkQueue.Response> callback)
	{
		pending.Enqueue(new Entry { request = request, callback = callback });
		if (!sending)
		{
			StartCoroutine(SendPending());
		}
	}

	IEnumerator SendPending()
	{
		sending = true;
		while (pending.Count > 0)
		{
			Entry entry = pending.Dequeue();
			yield return StartCoroutine(NetworkQueue.Transfer(entry.request, entry.callback));
		}
		sending = false;
	}
}
