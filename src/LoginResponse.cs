using System;
using Thrift.Protocol;

/// <summary>
/// Login response: the whole profile of the player; the session cookie and the data model's version come in its headers.
/// </summary>
[Serializable]
public class LoginResponse : TAbstractBase, TBase
{
	private UserProfile _user;

	public Isset __isset;

	public LoginResponse()
	{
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
		TStruct struc = new TStruct("LoginResponse");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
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
		public bool user;
	}
}
