using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between the game's scenes and keeps the back stack. A push or a pop is carried out in order,
/// one at a time: the shown scene's root plays OnBeginTransitionOut and is ended, the scene's model
/// becomes CurrentSceneDM, the scene named after its SceneRegistry member replaces the loaded one, and
/// its root, once registered, plays OnBeginTransitionIn. The back stack holds the scenes to return to,
/// each with its model.
/// </summary>
public static class SceneTransitionManager
{
	/// <summary>
	/// One entry of a history to build: PushWithPromotions(commands) puts every scene but the last on
	/// the back stack and goes to the last one.
	/// </summary>
	public class Command
	{
		public SceneRegistry scene;
	}

	/// <summary>
	/// A scene with the model it is (or was) shown with.
	/// </summary>
	private class Entry
	{
		public SceneRegistry scene;
		public SceneModel model;
	}

	/// <summary>
	/// Runs the transitions; lives on an object of its own kept across scene loads.
	/// </summary>
	private class Runner : MonoBehaviour
	{
	}

	public const float DefaultTransitionDuration = 0.5f;

	/// <summary>
	/// The duration of the next fade in; set back to the default once a scene has transitioned in.
	/// </summary>
	public static float nextTransitionDuration = DefaultTransitionDuration;

	/// <summary>
	/// Raised each time a scene has finished its transition in.
	/// </summary>
	public static event Action TransitionInDone;

	private static readonly Stack<Entry> history = new Stack<Entry>();
	private static readonly Queue<Entry> pending = new Queue<Entry>();

	// The scene last asked for (the top of the logical stack), and the one loaded or being loaded.
	private static Entry current;
	private static Entry shown;

	private static SceneController root;
	private static SceneController rootToTransitionIn;
	private static bool awaitingRoot;
	private static bool transitionOutDone;
	private static bool transitionInDone;
	private static bool running;

	private static Runner runner;
	private static bool runnerCreated;

	/// <summary>
	/// True from a push or pop until the scene it leads to has transitioned in.
	/// </summary>
	public static bool isInTransition
	{
		get
		{
			CheckEngineReset();
			return running;
		}
	}

	/// <summary>
	/// The model of the scene shown (or being loaded); null when the first scene was opened directly.
	/// </summary>
	public static SceneModel CurrentSceneDM
	{
		get
		{
			CheckEngineReset();
			return shown == null ? null : shown.model;
		}
	}

	/// <summary>
	/// Called by each scene's root controller in Awake. The root then plays its transition in, once its
	/// Start has run.
	/// </summary>
	public static void RegisterSceneRoot(SceneController controller)
	{
		CheckEngineReset();
		if (controller == null)
		{
			return;
		}
		if (awaitingRoot)
		{
			// The scene the manager is loading: its transition goes on in the running coroutine.
			if (root == null)
			{
				root = controller;
			}
			return;
		}
		if (Alive(root) && root.transform.root == controller.transform.root)
		{
			// Another controller of the scene shown: the scene has its root already.
			return;
		}
		root = controller;
		// A scene loaded by someone else (the first scene): it gets an entry with no model, so that a
		// push records it, and it transitions in on its own.
		shown = new Entry { scene = SceneFromLevelName() };
		current = shown;
		rootToTransitionIn = controller;
		Run();
	}

	/// <summary>
	/// Goes to a scene with its model (a blank one when null). With popPreviousScene, the scene being
	/// left is recorded, so popping the new scene goes back to it; without, it is left out of the history.
	/// </summary>
	public static void PushToScene(SceneRegistry scene, SceneModel model = null, bool popPreviousScene = true)
	{
		CheckEngineReset();
		if (popPreviousScene && current != null)
		{
			history.Push(current);
		}
		current = NewEntry(scene, model);
		Load(current);
	}

	/// <summary>
	/// Goes back to the previous scene of the history, with the model it had. False when there is none.
	/// </summary>
	public static bool PopScene()
	{
		CheckEngineReset();
		if (history.Count == 0)
		{
			return false;
		}
		current = history.Pop();
		Load(current);
		return true;
	}

	/// <summary>
	/// Goes back through the history to the latest entry of the scene, with the given model or, when
	/// null, the one it had. A scene not in the history is gone to afresh, with the history cleared.
	/// </summary>
	public static void PopToScene(SceneRegistry scene, SceneModel model = null)
	{
		CheckEngineReset();
		Entry found = null;
		foreach (Entry entry in history)
		{
			if (entry.scene == scene)
			{
				found = entry;
				break;
			}
		}

		if (found == null)
		{
			history.Clear();
			current = NewEntry(scene, model);
		}
		else
		{
			while (history.Peek() != found)
			{
				history.Pop();
			}
			history.Pop();
			if (model != null)
			{
				SetModel(found, model);
			}
			current = found;
		}
		Load(current);
	}

	/// <summary>
	/// Pushes the scene, showing first the promotions the player has to see: the promotion scene is
	/// pushed with the queue and takes the player on to the scene once they are all seen.
	/// </summary>
	public static void PushWithPromotions(SceneRegistry scene, SceneModel model = null, bool popPreviousScene = true)
	{
		CheckEngineReset();
		var promotions = PromotionSceneController.GetAvailablePromotions();
		if (promotions.Count == 0)
		{
			PushToScene(scene, model, popPreviousScene);
			return;
		}

		PromotionSceneController.Model promotionModel = new PromotionSceneController.Model
		{
			promotions = promotions,
			afterScene = scene,
			afterSceneModel = model,
			isPushingScene = true
		};
		PushToScene(SceneRegistry.PromotionScene, promotionModel, popPreviousScene);
	}

	/// <summary>
	/// Starts a new history from the commands: every scene but the last is put on the back stack, and
	/// the last one is pushed with promotions. The scene being left is not recorded.
	/// </summary>
	public static void PushWithPromotions(List<Command> commands)
	{
		CheckEngineReset();
		if (commands == null || commands.Count == 0)
		{
			Log.Warning("SceneTransitionManager.PushWithPromotions: no scene to go to");
			return;
		}

		history.Clear();
		SceneModel previous = null;
		for (int i = 0; i < commands.Count - 1; i++)
		{
			Entry entry = new Entry { scene = commands[i].scene };
			SetModel(entry, new SceneModel { _previous = previous });
			history.Push(entry);
			previous = entry.model;
		}
		if (history.Count > 0)
		{
			current = history.Peek();
		}
		PushWithPromotions(commands[commands.Count - 1].scene, null, false);
	}

	/// <summary>
	/// Forgets every scene to go back to.
	/// </summary>
	public static void ClearHistory()
	{
		CheckEngineReset();
		history.Clear();
	}

	/// <summary>
	/// Gives the current scene another model, kept in the history for when the player comes back to it.
	/// </summary>
	public static void ReplaceCurrentSceneModel(SceneModel model)
	{
		CheckEngineReset();
		if (shown == null)
		{
			shown = new Entry { scene = SceneFromLevelName() };
			current = shown;
		}
		SceneModel previous = shown.model == null ? null : shown.model._previous;
		SetModel(shown, model ?? new SceneModel());
		if (shown.model._previous == null && !ReferenceEquals(previous, shown.model))
		{
			shown.model._previous = previous;
		}
	}

	/// <summary>
	/// Called by a scene's root when its transition in has played.
	/// </summary>
	public static void FinishedTransitionIn(SceneController controller)
	{
		if (controller == root && !transitionInDone)
		{
			transitionInDone = true;
			RaiseTransitionInDone();
		}
	}

	/// <summary>
	/// Called by a scene's root when its transition out has played.
	/// </summary>
	public static void FinishedTransitionOut(SceneController controller)
	{
		if (controller == root)
		{
			transitionOutDone = true;
		}
	}

	private static Entry NewEntry(SceneRegistry scene, SceneModel model)
	{
		// The scene asked for last (loaded or not yet) is the one this one comes after.
		Entry entry = new Entry { scene = scene };
		SceneModel previous = current == null ? null : current.model;
		SetModel(entry, model ?? new SceneModel());
		if (!ReferenceEquals(previous, entry.model))
		{
			entry.model._previous = previous;
		}
		return entry;
	}

	private static void SetModel(Entry entry, SceneModel model)
	{
		entry.model = model;
		model._scene = entry.scene;
	}

	private static SceneRegistry SceneFromLevelName()
	{
		SceneRegistry scene;
		if (Enum.TryParse(Application.loadedLevelName, out scene))
		{
			return scene;
		}
		return SceneRegistry._NULL;
	}

	private static void Load(Entry entry)
	{
		pending.Enqueue(entry);
		Run();
	}

	private static void Run()
	{
		if (running)
		{
			return;
		}
		if (runner == null)
		{
			GameObject go = new GameObject("SceneTransitionManager");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
			runnerCreated = true;
		}
		running = true;
		runner.StartCoroutine(Transitions());
	}

	/// <summary>
	/// The engine was reset (between tests): the objects are gone, and so is the navigation state.
	/// </summary>
	private static void CheckEngineReset()
	{
		if (!runnerCreated || runner != null)
		{
			return;
		}
		runnerCreated = false;
		history.Clear();
		pending.Clear();
		current = null;
		shown = null;
		root = null;
		rootToTransitionIn = null;
		awaitingRoot = false;
		running = false;
		nextTransitionDuration = DefaultTransitionDuration;
	}

	private static IEnumerator Transitions()
	{
		while (rootToTransitionIn != null || pending.Count > 0)
		{
			if (rootToTransitionIn != null)
			{
				SceneController controller = rootToTransitionIn;
				rootToTransitionIn = null;
				// Let the scene's Start run first, as for a scene the manager loads.
				yield return null;
				yield return TransitionIn(controller);
				continue;
			}

			Entry entry = pending.Dequeue();

			SceneController leaving = root;
			if (Alive(leaving))
			{
				transitionOutDone = false;
				bool ended = false;
				if (leaving.StartCoroutine(RunThen(leaving.OnBeginTransitionOut(), () => ended = true)) == null)
				{
					ended = true;
				}
				while (!transitionOutDone && !ended && Alive(leaving))
				{
					yield return null;
				}
				if (Alive(leaving))
				{
					leaving.OnEndTransitionOut();
				}
			}

			// The model must be current before the scene's controllers wake and read it.
			shown = entry;
			if (entry.model != null)
			{
				entry.model._scene = entry.scene;
			}
			root = null;
			awaitingRoot = true;
			PopupManager.SceneReplaced();
			Application.LoadLevel(entry.scene.ToString());
			// The scene is built at the end of the frame (of the next one, when asked between frames);
			// its Start runs at the beginning of the frame after.
			int framesWaited = 0;
			do
			{
				yield return null;
				framesWaited++;
			}
			while (root == null && framesWaited < 2);
			awaitingRoot = false;

			if (root == null)
			{
				Log.Warning("SceneTransitionManager: scene {0} has no SceneController root", entry.scene.ToString());
				transitionInDone = false;
				EndTransitionIn();
				continue;
			}
			yield return TransitionIn(root);
		}
		running = false;
	}

	private static IEnumerator TransitionIn(SceneController controller)
	{
		transitionInDone = false;
		if (Alive(controller))
		{
			bool ended = false;
			if (controller.StartCoroutine(RunThen(controller.OnBeginTransitionIn(), () => ended = true)) == null)
			{
				ended = true;
			}
			while (!ended && Alive(controller))
			{
				yield return null;
			}
		}
		EndTransitionIn();
	}

	/// <summary>
	/// The transition in is over: TransitionInDone is raised now unless the root already reported it.
	/// </summary>
	private static void EndTransitionIn()
	{
		nextTransitionDuration = DefaultTransitionDuration;
		if (!transitionInDone)
		{
			transitionInDone = true;
			RaiseTransitionInDone();
		}
	}

	private static void RaiseTransitionInDone()
	{
		if (TransitionInDone != null)
		{
			TransitionInDone();
		}
	}

	/// <summary>
	/// Runs a root's transition coroutine to its end (the part after its own report included), then
	/// tells the manager.
	/// </summary>
	private static IEnumerator RunThen(IEnumerator routine, Action then)
	{
		yield return routine;
		then();
	}

	private static bool Alive(SceneController controller)
	{
		return controller != null && !controller.Destroyed;
	}
}
