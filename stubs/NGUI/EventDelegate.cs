// Stand-in for NGUI's EventDelegate (Tasharen NGUI): a callback wired in the scene (a script and a method name) or in code, and the lists of them that widgets run.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;

	/// <summary>
	/// A one-shot delegate is removed from its list after it runs.
	/// </summary>
	public bool oneShot;

	[NonSerialized] Callback mCallback;

	public EventDelegate()
	{
	}

	public EventDelegate( Callback call )
	{
		mCallback = call;
	}

	public EventDelegate( MonoBehaviour target, string methodName )
	{
		mTarget = target;
		mMethodName = methodName;
	}

	public bool isValid
	{
		get { return mCallback != null || ( mTarget != null && !string.IsNullOrEmpty( mMethodName ) ); }
	}

	/// <summary>
	/// Runs the callback, or the target's parameterless method of that name; false if there is nothing to run.
	/// </summary>
	public bool Execute()
	{
		if( mCallback != null )
		{
			mCallback();
			return true;
		}
		if( mTarget == null || string.IsNullOrEmpty( mMethodName ) )
			return false;
		for( Type t = mTarget.GetType(); t != null; t = t.BaseType )
		{
			MethodInfo method = t.GetMethod( mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null );
			if( method != null )
			{
				try
				{
					method.Invoke( mTarget, null );
				}
				catch( TargetInvocationException e )
				{
					Debug.LogException( e.InnerException );
				}
				return true;
			}
		}
		Debug.LogError( "EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()" );
		return false;
	}

	/// <summary>
	/// Runs every delegate of the list in order, removing the one-shot ones that ran.
	/// </summary>
	public static void Execute( List<EventDelegate> list )
	{
		if( list == null )
			return;
		foreach( EventDelegate del in list.ToArray() )
		{
			if( del == null || !del.isValid )
				continue;
			del.Execute();
			if( del.oneShot )
				list.Remove( del );
		}
	}
}
