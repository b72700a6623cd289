// Stand-in for the LCD platform SDK's LCD.LCDError: why a call to the platform did not succeed.
namespace LCD
{
	public class LCDError
	{
		public enum ErrorType
		{
			NETWORK,
			USER,
			CANCEL
		}

		/// <summary>
		/// The code given when the platform's servers cannot be reached.
		/// </summary>
		public const int NetworkUnreachableCode = -1;

		public ErrorType errorType;
		public int errorCode;
		public string errorMessage;

		public LCDError( ErrorType errorType, int errorCode, string errorMessage )
		{
			this.errorType = errorType;
			this.errorCode = errorCode;
			this.errorMessage = errorMessage;
		}

		internal static LCDError NetworkUnreachable( string what )
		{
			return new LCDError( ErrorType.NETWORK, NetworkUnreachableCode, what + ": the platform cannot be reached" );
		}

		public override string ToString()
		{
			return string.Format( "{0} ({1}): {2}", errorType, errorCode, errorMessage );
		}
	}
}
