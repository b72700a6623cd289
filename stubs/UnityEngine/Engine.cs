// The stand-in engine's own frame loop (not a Unity API): the host drives it; Time advances 1/60 s a frame, so every run is the same.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action<GameObject>> sceneBuilders = new Dictionary<string, Action<GameObject>>();
		static readonly HashSet<string> emptyReferences = new HashSet<string>();
		static readonly List<Func<string, Type, Object>> assetMakers = new List<Func<string, Type, Object>>();
		static readonly Queue<KeyValuePair<string, bool>> sceneLoads = new Queue<KeyValuePair<string, bool>>();

		/// <summary>
		/// Every exception thrown by a script's lifecycle method or coroutine, as Unity logs and goes on.
		/// </summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static string CurrentScene { get; private set; } = "";

		/// <summary>
		/// Registers how a scene is built: the builder adds the scene's objects under an inactive root, whose null
		/// serialized references are then filled with blank objects before it becomes active.
		/// </summary>
		public static void RegisterScene( string sceneName, Action<GameObject> builder )
		{
			sceneBuilders[sceneName] = builder;
		}

		/// <summary>
		/// Packs an asset with the game, as a Resources folder holds it: Resources.Load finds it by its path. A prefab is
		/// an object the host keeps asleep (under an inactive object kept across scene loads), which the game
		/// instantiates; its null serialized references are filled with blank objects, as a scene's are.
		/// </summary>
		public static void RegisterAsset( string path, Object asset )
		{
			GameObject prefab = asset as GameObject;
			if( prefab != null )
			{
				foreach( Component c in prefab.GetComponentsInChildren<Component>( true ) )
					Serializer.InitializeDefaults( c );
				Serializer.FillSceneReferences( prefab );
			}
			Resources.Pack( path, asset );
		}

		/// <summary>
		/// Registers how the host makes an asset it does not pack beforehand (a placeholder made from the game's data,
		/// such as a mission's map): Resources.Load asks each maker in turn for a path that is not packed, and packs
		/// what one makes, as RegisterAsset does.
		/// </summary>
		public static void RegisterAssetMaker( Func<string, Type, Object> maker )
		{
			assetMakers.Add( maker );
		}

		internal static Object MakeAsset( string path, Type type )
		{
			foreach( Func<string, Type, Object> maker in assetMakers )
			{
				Object asset = maker( path, type );
				if( asset != null )
				{
					RegisterAsset( path, asset );
					return asset;
				}
			}
			return null;
		}

		/// <summary>
		/// Names a reference that the shipped scenes and prefabs leave empty (such as a developer's debug slot): a build
		/// leaves it null rather than filling it with a blank object.
		/// </summary>
		public static void LeaveEmpty( Type type, string fieldName )
		{
			emptyReferences.Add( type.FullName + "." + fieldName );
		}

		internal static bool IsLeftEmpty( System.Reflection.FieldInfo field )
		{
			return emptyReferences.Contains( field.DeclaringType.FullName + "." + field.Name );
		}

		/// <summary>
		/// Builds a scene at once, beside what is already loaded, and returns its root.
		/// </summary>
		public static GameObject BuildScene( string sceneName )
		{
			CurrentScene = sceneName;
			GameObject root = new GameObject( sceneName );
			root.SetActive( false );
			Action<GameObject> builder;
			Serializer.deserializing++;
			try
			{
				if( sceneBuilders.TryGetValue( sceneName, out builder ) )
					builder( root );
				Serializer.FillSceneReferences( root );
			}
			finally
			{
				Serializer.deserializing--;
			}
			root.SetActive( true );
			return root;
		}

		internal static void LoadScene( string sceneName, bool additive )
		{
			sceneLoads.Enqueue( new KeyValuePair<string, bool>( sceneName, additive ) );
		}

		public static void RunFrames( int count )
		{
			for( int i = 0; i < count; i++ )
				RunFrame();
		}

		/// <summary>
		/// Runs frames until the condition holds; false if it still doesn't after maxFrames.
		/// </summary>
		public static bool RunUntil( Func<bool> condition, int maxFrames )
		{
			for( int i = 0; i < maxFrames; i++ )
			{
				if( condition() )
					return true;
				RunFrame();
			}
			return condition();
		}

		public static void RunFrame()
		{
			Time.Advance();

			List<MonoBehaviour> pending;
			while( ( pending = behaviours.Where( mb => !mb.startCalled && mb.awakeCalled && mb.isActiveAndEnabled ).ToList() ).Count > 0 )
			{
				foreach( MonoBehaviour mb in pending )
				{
					if( mb.startCalled || !mb.isActiveAndEnabled )
						continue;
					mb.startCalled = true;
					IEnumerator routine = Lifecycle.Invoke( mb, "Start", null ) as IEnumerator;
					if( routine != null && mb.isActiveAndEnabled )
						StartCoroutine( mb, routine );
				}
			}

			CallOnEnabled( "Update" );

			foreach( Coroutine c in coroutines.ToArray() )
			{
				if( c.done )
					continue;
				CustomYieldInstruction custom = c.waitingOn as CustomYieldInstruction;
				if( custom != null && !custom.keepWaiting )
					c.waitingOn = null;
				if( c.waitingOn == null && Time.frameCount >= c.resumeFrame && Time.time >= c.resumeTime )
					Step( c );
			}

			CallOnEnabled( "LateUpdate" );

			foreach( Coroutine c in coroutines.ToArray() )
			{
				if( !c.done && c.waitingOn is WaitForEndOfFrame )
				{
					c.waitingOn = null;
					Step( c );
				}
			}

			foreach( KeyValuePair<Object, float> entry in destroyQueue.ToArray() )
			{
				if( entry.Value <= Time.time )
				{
					destroyQueue.Remove( entry );
					DestroyNow( entry.Key );
				}
			}

			while( sceneLoads.Count > 0 )
			{
				KeyValuePair<string, bool> load = sceneLoads.Dequeue();
				if( !load.Value )
				{
					foreach( GameObject go in objects.Where( o => !o.destroyed && o.transform.parent == null && !o.keepOnLoad ).ToArray() )
						DestroyNow( go );
				}
				BuildScene( load.Key );
			}
			objects.RemoveAll( o => o.destroyed );
		}

		/// <summary>
		/// Sends OnApplicationPause to every active script, as the player does when the app goes to or comes from the background.
		/// </summary>
		public static void ApplicationPause( bool paused )
		{
			foreach( MonoBehaviour mb in behaviours.ToArray() )
			{
				if( mb.isActiveAndEnabled )
					Lifecycle.Call( mb, "OnApplicationPause", paused );
			}
		}

		/// <summary>
		/// Destroys every object (also those that scripts make while ending) and coroutine, and starts time again from zero (between tests).
		/// </summary>
		public static void Reset()
		{
			GameObject[] roots;
			for( int pass = 0; pass < 10 && ( roots = objects.Where( o => !o.destroyed && o.transform.parent == null ).ToArray() ).Length > 0; pass++ )
			{
				foreach( GameObject go in roots )
					DestroyNow( go );
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			sceneLoads.Clear();
			Resources.Clear();
			assetMakers.Clear();
			Exceptions.Clear();
			CurrentScene = "";
			Time.Reset();
		}

		static void CallOnEnabled( string method )
		{
			foreach( MonoBehaviour mb in behaviours.ToArray() )
			{
				if( mb.startCalled && mb.isActiveAndEnabled )
					Lifecycle.Call( mb, method, null );
			}
		}

		internal static void Report( Exception e )
		{
			Exceptions.Add( e );
			Debug.LogException( e );
		}

		internal static void Register( GameObject go )
		{
			objects.Add( go );
		}

		/// <summary>
		/// Brings a hierarchy made outside the scene (a clone) into it; its scripts wake when it is activated.
		/// </summary>
		internal static void Adopt( GameObject root )
		{
			foreach( GameObject go in Hierarchy( root ) )
			{
				go.inScene = true;
				objects.Add( go );
				behaviours.AddRange( go.components.OfType<MonoBehaviour>() );
			}
		}

		internal static GameObject[] SceneObjects()
		{
			return objects.Where( o => !o.destroyed ).ToArray();
		}

		static IEnumerable<GameObject> Hierarchy( GameObject go )
		{
			yield return go;
			foreach( Transform child in go.transform.children.ToArray() )
			{
				foreach( GameObject descendant in Hierarchy( child.gameObject ) )
					yield return descendant;
			}
		}

		static MonoBehaviour[] BehavioursIn( GameObject go )
		{
			return Hierarchy( go ).SelectMany( o => o.components ).OfType<MonoBehaviour>().ToArray();
		}

		internal static void ComponentAdded( Component component )
		{
			MonoBehaviour mb = component as MonoBehaviour;
			if( mb == null || !component.gameObject.inScene )
				return;
			behaviours.Add( mb );
			if( component.gameObject.activeInHierarchy )
				Wake( mb );
		}

		static void Wake( MonoBehaviour mb )
		{
			if( !mb.awakeCalled )
			{
				mb.awakeCalled = true;
				Lifecycle.Call( mb, "Awake", null );
			}
			if( mb.enabled && !mb.enableCalled && !mb.destroyed && mb.gameObject.activeInHierarchy )
			{
				mb.enableCalled = true;
				Lifecycle.Call( mb, "OnEnable", null );
			}
		}

		internal static void Activate( GameObject go )
		{
			if( !go.inScene )
				return;
			foreach( MonoBehaviour mb in BehavioursIn( go ) )
			{
				if( !mb.destroyed && mb.gameObject.activeInHierarchy )
					Wake( mb );
			}
		}

		internal static void Deactivate( GameObject go )
		{
			foreach( MonoBehaviour mb in BehavioursIn( go ) )
				Disable( mb, true );
		}

		static void Disable( MonoBehaviour mb, bool stopCoroutines )
		{
			if( mb.enableCalled )
			{
				mb.enableCalled = false;
				Lifecycle.Call( mb, "OnDisable", null );
			}
			if( stopCoroutines )
				StopCoroutines( mb, c => true );
		}

		internal static void EnabledChanged( MonoBehaviour mb )
		{
			if( mb.enabled )
				Wake( mb );
			else
				Disable( mb, false );
		}

		internal static void ScheduleDestroy( Object obj, float delay )
		{
			destroyQueue.Add( new KeyValuePair<Object, float>( obj, Time.time + delay ) );
		}

		internal static void DestroyNow( Object obj )
		{
			if( obj.destroyed )
				return;
			GameObject go = obj as GameObject;
			if( go != null )
			{
				foreach( MonoBehaviour mb in BehavioursIn( go ) )
					EndBehaviour( mb );
				go.transform.parent?.children.Remove( go.transform );
				foreach( GameObject o in Hierarchy( go ).ToArray() )
				{
					o.destroyed = true;
					foreach( Component c in o.components )
						c.destroyed = true;
				}
				return;
			}
			Component component = obj as Component;
			if( component == null )
			{
				obj.destroyed = true;
				return;
			}
			if( component is Transform )
				return;
			if( component is MonoBehaviour behaviour )
				EndBehaviour( behaviour );
			component.gameObject.components.Remove( component );
			component.destroyed = true;
		}

		static void EndBehaviour( MonoBehaviour mb )
		{
			if( mb.destroyed )
				return;
			Disable( mb, true );
			if( mb.awakeCalled )
				Lifecycle.Call( mb, "OnDestroy", null );
			mb.destroyed = true;
			behaviours.Remove( mb );
		}

		internal static Coroutine StartCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			if( routine == null )
				throw new NullReferenceException( "routine is null" );
			if( !owner.gameObject.activeInHierarchy || owner.destroyed )
			{
				Debug.LogError( "Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!" );
				return null;
			}
			Coroutine c = new Coroutine( owner, routine );
			coroutines.Add( c );
			Step( c );
			return c;
		}

		internal static void StopCoroutines( MonoBehaviour owner, Func<Coroutine, bool> which )
		{
			foreach( Coroutine c in coroutines.Where( c => ReferenceEquals( c.owner, owner ) && which( c ) ).ToArray() )
			{
				c.done = true;
				coroutines.Remove( c );
			}
		}

		/// <summary>
		/// Runs a coroutine on until it waits for something or ends; a yielded IEnumerator runs nested in it.
		/// </summary>
		static void Step( Coroutine c )
		{
			while( !c.done )
			{
				IEnumerator top = c.routines.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch( Exception e )
				{
					Report( e );
					Finish( c );
					return;
				}
				if( c.done )
					return;
				if( !more )
				{
					c.routines.Pop();
					if( c.routines.Count == 0 )
					{
						Finish( c );
						return;
					}
					continue;
				}
				object current = top.Current;
				c.resumeFrame = Time.frameCount + 1;
				c.resumeTime = 0f;
				if( current is CustomYieldInstruction || current is WaitForEndOfFrame )
				{
					c.waitingOn = current;
				}
				else if( current is IEnumerator nested )
				{
					c.routines.Push( nested );
					continue;
				}
				else if( current is WaitForSeconds wait )
				{
					c.resumeTime = Time.time + wait.seconds;
				}
				else if( current is Coroutine child && !child.done )
				{
					c.waitingOn = child;
				}
				return;
			}
		}

		static void Finish( Coroutine c )
		{
			c.done = true;
			coroutines.Remove( c );
			foreach( Coroutine parent in coroutines.Where( p => p.waitingOn == c ).ToArray() )
			{
				parent.waitingOn = null;
				Step( parent );
			}
		}
	}
}
