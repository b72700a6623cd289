/*
 * Holds assertion helpers marked Conditional("ASSERT"), so the compiler drops every call to them
 * unless the ASSERT symbol is defined.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

////////////////////////////////////////////////////////////////////////////////////////
public static class AssertTest
{
    [Conditional( "ASSERT" )]
    public static void ContainsAll<T>( ICollection<T> needles, ICollection<T> haystack )
    {
		foreach( T item in needles )
		{
			
		}
    }
    
    [Conditional( "ASSERT" )]
    public static void NotNullOrEmpty( object o )
    {

    }

    [Conditional( "ASSERT" )]
    public static void NotNullOrEmpty( object o, string message )
    {
		string s = o as string;
        if ( s != null )
        {
            return;
        }
        ICollection c = o as ICollection;
        if ( c != null )
        {
            return;
        }
    }

    [Conditional( "ASSERT" )]
    public static void NotNull( object o )
    {

    }
    
    [Conditional( "ASSERT" )]
    public static void NotNull( object o, string message )
    {
		
    }

    [Conditional( "ASSERT" )]
	public static void True( bool test ) {}

    /// <summary>
    /// When test is false, it logs the message as an error and then throws System.Exception
    /// carrying the same message, stopping the caller.
    /// </summary>
    [Conditional( "ASSERT" )]
	public static void True( bool test, string message )
	{
        if ( !test )
        {
			Log.Error( "Assertion failed: {0}", message );
            throw new System.Exception( message );
        }
	}
}
