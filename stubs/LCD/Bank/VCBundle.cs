// Stand-in for the LCD platform SDK's LCD.Bank.VCBundle (a store bundle of hard currency): the bank lists its bundles for the game, and with no store reachable every purchase fails unpaid, unless a test completes one through its test hook.
using System.Collections.Generic;

namespace LCD.Bank
{
	public class VCBundle
	{
		public delegate void ListCallback( List<VCBundle> bundles, LCDError error );

		public delegate void PurchaseCallback( Wallet wallet, LCDError error );

		/// <summary>
		/// The wallet balance a test has set for the next purchase to complete with; null while none is set.
		/// </summary>
		static int? testCompletedPurchaseBalance;

		/// <summary>
		/// The bundles the bank holds for the game.
		/// </summary>
		static readonly VCBundle[] bundles =
		{
			new VCBundle( "ASC_PACK_S", "Pack of 100", 100, 0.99, "$0.99" ),
			new VCBundle( "ASC_PACK_L", "Pack of 550", 550, 4.99, "$4.99" )
		};

		public string sku;
		public string title;
		/// <summary>
		/// How much hard currency the bundle holds.
		/// </summary>
		public int value;
		public double usdPrice;
		public string displayPrice;

		public VCBundle( string sku, string title, int value, double usdPrice, string displayPrice )
		{
			this.sku = sku;
			this.title = title;
			this.value = value;
			this.usdPrice = usdPrice;
			this.displayPrice = displayPrice;
		}

		/// <summary>
		/// Lists the bank's bundles.
		/// </summary>
		public static void GetAsList( ListCallback callback )
		{
			if( callback != null )
				callback( new List<VCBundle>( bundles ), null );
		}

		/// <summary>
		/// Fails unpaid: no store can take a payment here. Only a purchase that a test has completed beforehand
		/// (TestHook_CompleteNextPurchase) answers with a wallet.
		/// </summary>
		public void Purchase( PurchaseCallback callback )
		{
			LCDError error = null;
			Wallet wallet = null;
			if( testCompletedPurchaseBalance.HasValue )
			{
				wallet = new Wallet( testCompletedPurchaseBalance.Value );
				testCompletedPurchaseBalance = null;
			}
			else
			{
				error = LCDError.NetworkUnreachable( "VCBundle.Purchase " + sku );
			}
			if( callback != null )
				callback( wallet, error );
		}

		/// <summary>
		/// Test hook, for tests only: the next Purchase completes as paid, answering a wallet with this balance.
		/// </summary>
		public static void TestHook_CompleteNextPurchase( int walletBalanceAfter )
		{
			testCompletedPurchaseBalance = walletBalanceAfter;
		}
	}
}
