/*
 * Carries a leaderboard player's three optional strings to and from a Thrift protocol. Setters
 * raise __isset flags, Read assigns through the setters, and Write emits a string only when it is
 * non-null and flagged. The ids differ from FriendData, where 2 is name and 3 is fbId, so a
 * payload of one type read as the other would swap name and fbId.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A player shown in a leaderboard, and the picture downloaded for them (kept on the client only).
/// </summary>
[Serializable]
public class FriendDataSmall : TAbstractBase, TBase
{
	private string _userId;
	private string _fbId;
	private string _name;

	public Isset __isset;

	/// <summary>
	/// Neither Read nor Write touches this field, so it keeps whatever it held before Read.
	/// </summary>
	public UnityEngine.Texture picture;

	public FriendDataSmall()
	{
	}

	public string userId
	{
		get
		{
			return this._userId;
		}
		set
		{
			this.__isset.userId = true;
			this._userId = value;
		}
	}

	public string fbId
	{
		get
		{
			return this._fbId;
		}
		set
		{
			this.__isset.fbId = true;
			this._fbId = value;
		}
	}

	public string name
	{
		get
		{
			return this._name;
		}
		set
		{
			this.__isset.name = true;
			this._name = value;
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
			// Unknown ids, including FriendData's 4 and 5, go to default and are skipped.
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.userId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.fbId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						this.name = iprot.ReadString();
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
		TStruct struc = new TStruct("FriendDataSmall");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.userId != null && this.__isset.userId)
		{
			field.Name = "userId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.userId);
			oprot.WriteFieldEnd();
		}
		if (this.fbId != null && this.__isset.fbId)
		{
			field.Name = "fbId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.fbId);
			oprot.WriteFieldEnd();
		}
		if (this.name != null && this.__isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.name);
			oprot.WriteFieldEnd();
		}
		// The Stop marker is what ends Read's loop on the receiving side.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userId;
		public bool fbId;
		public bool name;
	}
}
