using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using BridaFen.Common.Singleton;

/// <summary>
/// Runs work off the main thread: one worker thread takes the queued work in the order it was
/// given. Callers see the end of their work through a flag they poll from a coroutine, or through a
/// callback that this component runs on the main thread, in its Update.
/// </summary>
public class WorkQueue : Singleton<WorkQueue>
{
	static readonly object sync = new object();
	static readonly Queue<Action> pending = new Queue<Action>();
	static readonly Queue<Action> finished = new Queue<Action>();
	static Thread worker;

	/// <summary>
	/// Queues work for the worker thread. An exception thrown by the work is logged and the queue
	/// goes on with the next one.
	/// </summary>
	public static void Do(Action work)
	{
		lock (sync)
		{
			pending.Enqueue(work);
			if (worker == null)
			{
				worker = new Thread(Work);
				worker.IsBackground = true;
				worker.Name = "WorkQueue";
				worker.Start();
			}
			Monitor.Pulse(sync);
		}
	}

	/// <summary>
	/// Runs work on the worker thread, then hands its result to done on the main thread.
	/// </summary>
	public static void Do(Func<object> work, Action<object> done)
	{
		// Created here, on the main thread, so that its Update runs the callback.
		WorkQueue queue = instance;
		Do(delegate
		{
			object result = work();
			lock (sync)
			{
				finished.Enqueue(delegate { done(result); });
			}
		});
	}

	/// <summary>
	/// Drops the work not started yet and the callbacks not run yet; the work already running ends
	/// on its own.
	/// </summary>
	public void CancelAll()
	{
		lock (sync)
		{
			pending.Clear();
			finished.Clear();
		}
	}

	void Update()
	{
		while (true)
		{
			Action callback;
			lock (sync)
			{
				if (finished.Count == 0)
				{
					return;
				}
				callback = finished.Dequeue();
			}
			callback();
		}
	}

	static void Work()
	{
		while (true)
		{
			Action work;
			lock (sync)
			{
				while (pending.Count == 0)
				{
					Monitor.Wait(sync);
				}
				work = pending.Dequeue();
			}
			try
			{
				work();
			}
			catch (Exception e)
			{
				Log.Error("WorkQueue: work failed: {0}", e);
			}
		}
	}
}
