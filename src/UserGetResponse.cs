/*
 * Decodes a reply of two nested structs: field 1 is another player's User and field 2 is the
 * player's own UserProfile. Each is read into a fresh object by that object's Read, and Write
 * sends each one only when its property was assigned and is not null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Another player's public data.
/// </summary>
[Serializable]
public class UserGetResponse : TAbstractBase, TBase
{
	private User _payload;
	private UserProfile _user;

	public Isset __isset;

	public UserGetResponse()
	{
	}

	public User payload
	{
		get
		{
			return this._payload;
		}
		set
		{
			this.__isset.payload = true;
			this._payload = value;
		}
	}

	/// <summary>
	/// The player's profile after the call; SWServer.ParseNetworkResponse merges it into the UserProfileManager.
	/// </summary>
	public UserProfile user
	{
		get
		{
			return this._user;
		}
		set
		{
			this.__isset.user = true;
			this._user = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.Struct)
					{
						// A fresh User replaces any earlier payload, so a repeated field 1 keeps
						// only the last copy; User's own Read skips ids it does not know.
						this.payload = new User();
						this.payload.Read(iprot);
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// When field 2 is absent, user keeps whatever it held before Read, with its flag
				// unchanged.
				case 2:
					if (field.Type == TType.Struct)
					{
						this.user = new UserProfile();
						this.user.Read(iprot);
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				default:
					TProtocolUtil.Skip(iprot, field.Type);
					break;
			}
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("UserGetResponse");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.payload != null && this.__isset.payload)
		{
			field.Name = "payload";
			field.Type = TType.Struct;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			// User.Write always sends its rank points and hero slots, so this nested struct is
			// never empty.
			this.payload.Write(oprot);
			oprot.WriteFieldEnd();
		}
		if (this.user != null && this.__isset.user)
		{
			field.Name = "user";
			field.Type = TType.Struct;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			this.user.Write(oprot);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool payload;
		public bool user;
	}
}
