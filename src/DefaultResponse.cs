/*
 * Wraps the profile returned by a call as a Thrift struct whose only field is ID 2. Read skips
 * every other ID, including 1, and Write sends the profile back under ID 2 when it was set and is
 * non-null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Response of a call whose only answer is the player's updated profile.
/// </summary>
[Serializable]
public class DefaultResponse : TAbstractBase, TBase
{
	private UserProfile _user;

	public Isset __isset;

	public DefaultResponse()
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
						// A fresh profile is built for each field 2 in the stream, so a repeated
						// field replaces the earlier one.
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
		TStruct struc = new TStruct("DefaultResponse");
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
