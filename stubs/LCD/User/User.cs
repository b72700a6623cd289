// Stand-in for the LCD platform SDK's LCD.User.User: the signed-in (guest) account; linking and loading accounts need the platform's servers, which cannot be reached.
namespace LCD.User
{
	public class User
	{
		/// <summary>
		/// A null error means the account was linked.
		/// </summary>
		public delegate void LinkAccountCallback( LCDError error );

		/// <summary>
		/// The loaded account's id and the one it replaces, or an error.
		/// </summary>
		public delegate void LoadAccountCallback( string newUserId, string oldUserId, LCDError error );

		/// <summary>
		/// A null error means the account was delinked (or the delink undone).
		/// </summary>
		public delegate void DelinkAccountCallback( LCDError error );

		public readonly string userId;

		public User( string userId )
		{
			this.userId = userId;
		}

		public void LinkAccount( LinkAccountCallback callback )
		{
			if( callback != null )
				callback( LCDError.NetworkUnreachable( "LinkAccount" ) );
		}

		public void LoadAccount( LoadAccountCallback callback )
		{
			if( callback != null )
				callback( null, userId, LCDError.NetworkUnreachable( "LoadAccount" ) );
		}

		public void DelinkAccount( DelinkAccountCallback callback )
		{
			if( callback != null )
				callback( LCDError.NetworkUnreachable( "DelinkAccount" ) );
		}

		public void UnDelinkAccount( DelinkAccountCallback callback )
		{
			if( callback != null )
				callback( LCDError.NetworkUnreachable( "UnDelinkAccount" ) );
		}

		public override string ToString()
		{
			return userId;
		}
	}
}
