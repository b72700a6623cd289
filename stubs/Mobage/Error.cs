// Stand-in for the Mobage SDK's Mobage.Error (platform SDK): why a call failed.
namespace Mobage
{
	public class Error
	{
		/// <summary>
		/// The code given when the platform's servers cannot be reached.
		/// </summary>
		public const int NetworkUnreachableCode = -1;

		public int code;
		public string localizedDescription;

		public Error( int code, string localizedDescription )
		{
			this.code = code;
			this.localizedDescription = localizedDescription;
		}

		internal static Error NetworkUnreachable( string call )
		{
			return new Error( NetworkUnreachableCode, call + ": the Mobage platform cannot be reached" );
		}
	}
}
