// Stand-in for the Mobage SDK's Mobage.SocialService (platform SDK): with no network, logins fail, the item list cannot be fetched, purchases fail unpaid, and no page or promotion opens.
using System.Collections.Generic;

namespace Mobage
{
	public static class SocialService
	{
		public delegate void executeLoginWithParams_onCompleteCallback( CancelableAPIStatus status, Error error );

		public delegate void getASCItems_onCompleteCallback( SimpleAPIStatus status, Error error, List<ItemData> items );

		public delegate void purchaseASCItem_onCompleteCallback( CancelableAPIStatus status, Error error );

		public delegate void showPromotions_onCompleteCallback( SimpleAPIStatus status, Error error );

		public static void executeLoginWithParams( List<string> keys, List<string> values, executeLoginWithParams_onCompleteCallback onComplete )
		{
			if( onComplete != null )
				onComplete( CancelableAPIStatus.CancelableAPIStatusError, Error.NetworkUnreachable( "executeLoginWithParams" ) );
		}

		public static void getASCItems( getASCItems_onCompleteCallback onComplete )
		{
			if( onComplete != null )
				onComplete( SimpleAPIStatus.SimpleAPIStatusError, Error.NetworkUnreachable( "getASCItems" ), null );
		}

		public static void purchaseASCItem( ItemData item, purchaseASCItem_onCompleteCallback onComplete )
		{
			if( onComplete != null )
				onComplete( CancelableAPIStatus.CancelableAPIStatusError, Error.NetworkUnreachable( "purchaseASCItem" ) );
		}

		public static void openCustomerRelationPage( string pageType )
		{
			UnityEngine.Debug.LogWarning( Error.NetworkUnreachable( "openCustomerRelationPage " + pageType ).localizedDescription );
		}

		public static void showPromotions( List<string> keys, List<string> values, showPromotions_onCompleteCallback onComplete )
		{
			if( onComplete != null )
				onComplete( SimpleAPIStatus.SimpleAPIStatusError, Error.NetworkUnreachable( "showPromotions" ) );
		}
	}
}
