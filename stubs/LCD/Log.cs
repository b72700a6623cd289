// Stand-in for the LCD platform SDK's LCD.Log: the SDK's log, printed through the engine's console.
namespace LCD
{
	public static class Log
	{
		public static void Warning( string format, params object[] args )
		{
			UnityEngine.Debug.LogWarning( Format( format, args ) );
		}

		public static void Error( string format, params object[] args )
		{
			UnityEngine.Debug.LogError( Format( format, args ) );
		}

		static string Format( string format, object[] args )
		{
			return args == null || args.Length == 0 ? format : string.Format( format, args );
		}
	}
}
