// Stand-in for the LCD platform SDK's LCD.Bank.Wallet (the hard-currency wallet): with no platform reachable the balance cannot be fetched, so the game keeps the amount its own code set.
namespace LCD.Bank
{
	public class Wallet
	{
		public delegate void BalanceCallback( Wallet wallet, LCDError error );

		public readonly int balance;

		internal Wallet( int balance )
		{
			this.balance = balance;
		}

		public static void GetCurrentBalance( BalanceCallback callback )
		{
			if( callback != null )
				callback( null, LCDError.NetworkUnreachable( "Wallet.GetCurrentBalance" ) );
		}
	}
}
