using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the popups. ShowPopup gives the model its id and loads the model's scene on top of
/// the loaded ones; the popup's controller reads the model back in Awake as CurrentPopupDM. Popups are
/// loaded one a frame, in the order they were shown, so each one's Awake finds its own model. The open
/// popups form a stack: CurrentPopupDM is the top one, and closing it goes back to the one below.
/// </summary>
public static class PopupManager
{
	/// <summary>
	/// An open popup: its model, and once its scene is built, its controller and the scene's root.
	/// </summary>
	private class Entry
	{
		public PopupDataModel model;
		public PopupController controller;
		public GameObject root;
		public bool registered;
		public bool loadRequested;
		public bool loaded;
		public bool destroyed;
	}

	/// <summary>
	/// Loads the popups' scenes; lives on an object of its own kept across scene loads.
	/// </summary>
	private class Runner : MonoBehaviour
	{
	}

	/// <summary>
	/// The id of the last popup opened. Each popup takes the next one, which sets its camera depth and
	/// offset (PopupController.AdjustCameraAndPosition); popups that draw with more cameras raise it
	/// while they are open, so the next popup is drawn above them all.
	/// </summary>
	public static int popupIdCounter = 0;

	private static readonly List<Entry> popups = new List<Entry>();
	private static readonly Queue<Entry> toLoad = new Queue<Entry>();
	private static Entry loading;
	private static Entry disposing;
	private static bool running;

	private static Runner runner;
	private static bool runnerCreated;

	/// <summary>
	/// How many popups are open, those still loading included.
	/// </summary>
	public static int PopupCount
	{
		get
		{
			Prune();
			return popups.Count;
		}
	}

	/// <summary>
	/// The model of the popup being loaded, else of the top open popup; null with no popup open.
	/// </summary>
	public static PopupDataModel CurrentPopupDM
	{
		get
		{
			Prune();
			if (loading != null)
			{
				// Even one closed already: its controller must wake with its model to be disposed of.
				return loading.model;
			}
			return popups.Count == 0 ? null : popups[popups.Count - 1].model;
		}
	}

	/// <summary>
	/// Opens a popup on top of the open ones, in the scene its model names.
	/// </summary>
	public static void ShowPopup(PopupDataModel model)
	{
		if (model == null)
		{
			Log.Warning("PopupManager.ShowPopup: no model");
			return;
		}
		Prune();

		model._destroy = false;
		model.id = ++popupIdCounter;
		Entry entry = new Entry { model = model };
		popups.Add(entry);
		toLoad.Enqueue(entry);
		Run();
	}

	/// <summary>
	/// Closes the popup of this model: its controller is disposed and its scene's root destroyed, and
	/// the popup below it, if any, is current again. A model not open is ignored.
	/// </summary>
	public static void DestroyPopup(PopupDataModel model)
	{
		Prune();
		Entry entry = popups.Find(e => e.model == model);
		if (entry == null)
		{
			return;
		}
		Close(entry);
	}

	/// <summary>
	/// Closes every open popup, the top one first, and those not loaded yet.
	/// </summary>
	public static void ClearAllPopUps()
	{
		Prune();
		for (int i = popups.Count - 1; i >= 0; i--)
		{
			if (i < popups.Count)
			{
				Close(popups[i]);
			}
		}
	}

	/// <summary>
	/// Called by a popup's controller in Awake: it belongs to the popup being loaded.
	/// </summary>
	public static void RegisterPopupController(PopupController controller)
	{
		Entry entry = loading;
		if (entry == null)
		{
			// A popup scene built by someone else: it shows the top model, if that has no controller yet.
			entry = popups.FindLast(e => !e.registered && !e.destroyed);
		}
		if (entry == null || entry.registered)
		{
			return;
		}
		entry.registered = true;
		entry.controller = controller;
		entry.root = controller.transform.root.gameObject;
		if (entry == loading)
		{
			// Its model has been read: the top popup is current again.
			loading = null;
		}
	}

	/// <summary>
	/// Called by a popup's controller once it has disposed of itself: the rest of its scene goes with it.
	/// </summary>
	public static void RegisterPopupDisposed()
	{
		if (disposing != null && disposing.root != null)
		{
			UnityEngine.Object.Destroy(disposing.root);
		}
		disposing = null;
	}

	/// <summary>
	/// The scene is being replaced: the popups already loaded go with it; those still to load open on
	/// top of the new scene.
	/// </summary>
	public static void SceneReplaced()
	{
		foreach (Entry entry in popups.ToArray())
		{
			if (entry.loadRequested)
			{
				Forget(entry);
			}
		}
	}

	private static void Close(Entry entry)
	{
		Forget(entry);
		if (!entry.loaded)
		{
			// Still to load (skipped) or loading: disposed of once its scene is built.
			return;
		}
		Dispose(entry);
	}

	private static void Dispose(Entry entry)
	{
		if (entry.controller != null)
		{
			disposing = entry;
			entry.controller.Dispose();
			if (disposing == entry)
			{
				RegisterPopupDisposed();
			}
		}
		else if (entry.root != null)
		{
			UnityEngine.Object.Destroy(entry.root);
		}
	}

	/// <summary>
	/// Takes the popup off the stack: its model is flagged destroyed and its id given back.
	/// </summary>
	private static void Forget(Entry entry)
	{
		if (entry.destroyed)
		{
			return;
		}
		entry.destroyed = true;
		entry.model._destroy = true;
		popups.Remove(entry);
		popupIdCounter--;
	}

	/// <summary>
	/// Drops the popups whose scene is gone (destroyed by a scene load, or by an engine reset).
	/// </summary>
	private static void Prune()
	{
		if (runnerCreated && runner == null)
		{
			// The engine was reset (between tests): every popup went with it.
			runnerCreated = false;
			running = false;
			loading = null;
			disposing = null;
			toLoad.Clear();
			popups.Clear();
			popupIdCounter = 0;
			return;
		}
		foreach (Entry entry in popups.ToArray())
		{
			if (entry.registered && entry.root == null)
			{
				// Its scene has been destroyed since it was built.
				Forget(entry);
			}
		}
	}

	private static void Run()
	{
		if (running)
		{
			return;
		}
		if (runner == null)
		{
			GameObject go = new GameObject("PopupManager");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
			runnerCreated = true;
		}
		running = true;
		runner.StartCoroutine(LoadPopups());
	}

	private static IEnumerator LoadPopups()
	{
		while (toLoad.Count > 0)
		{
			Entry entry = toLoad.Dequeue();
			if (entry.destroyed)
			{
				continue;
			}

			loading = entry;
			entry.loadRequested = true;
			Application.LoadLevelAdditive(entry.model.scene.ToString());
			// The scene is built at the end of the frame (of the next one, when asked between frames),
			// its controller's Awake reading the model.
			int framesWaited = 0;
			do
			{
				yield return null;
				framesWaited++;
			}
			while (!entry.registered && framesWaited < 2);
			loading = null;
			entry.loaded = true;

			if (!entry.registered)
			{
				Log.Warning("PopupManager: popup scene {0} has no PopupController", entry.model.scene.ToString());
			}
			if (entry.destroyed)
			{
				// Closed while it loaded.
				Dispose(entry);
			}
		}
		running = false;
	}
}
