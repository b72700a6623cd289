/*
 * Moves the player's Facebook id, access token, friends-access flag, age range and gender across
 * the Thrift wire, one optional field each with ids 1 to 5. The setters flag members in __isset,
 * Read sets members through them, and Write sends only flagged members, leaving out null strings.
 * userPicture takes no part in either method, so it lives only in this object.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The player's Facebook data, and their picture once downloaded (kept on the client only).
/// </summary>
[Serializable]
public class SocialData : TAbstractBase, TBase
{
	private string _facebookId;
	private string _facebookAccessToken;
	private bool _hasFacebookFriendsAccess;
	private string _ageRange;
	private string _gender;

	public Isset __isset;

	/// <summary>
	/// Neither Read nor Write touches this, so a received SocialData has it null until the client
	/// assigns a texture.
	/// </summary>
	public UnityEngine.Texture userPicture;

	public SocialData()
	{
	}

	public string facebookId
	{
		get
		{
			return this._facebookId;
		}
		set
		{
			this.__isset.facebookId = true;
			this._facebookId = value;
		}
	}

	public string facebookAccessToken
	{
		get
		{
			return this._facebookAccessToken;
		}
		set
		{
			this.__isset.facebookAccessToken = true;
			this._facebookAccessToken = value;
		}
	}

	public bool hasFacebookFriendsAccess
	{
		get
		{
			return this._hasFacebookFriendsAccess;
		}
		set
		{
			// A bool can't be null, so this flag alone decides whether the value is sent: an
			// explicitly assigned false is written, an untouched one is not.
			this.__isset.hasFacebookFriendsAccess = true;
			this._hasFacebookFriendsAccess = value;
		}
	}

	public string ageRange
	{
		get
		{
			return this._ageRange;
		}
		set
		{
			this.__isset.ageRange = true;
			this._ageRange = value;
		}
	}

	public string gender
	{
		get
		{
			return this._gender;
		}
		set
		{
			this.__isset.gender = true;
			this._gender = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		while (true)
		{
			// Fields may come in any order; each id is matched on its own, and a repeated id
			// overwrites the earlier value.
			TField field = iprot.ReadFieldBegin();
			if (field.Type == TType.Stop)
			{
				break;
			}
			switch (field.ID)
			{
				case 1:
					if (field.Type == TType.String)
					{
						this.facebookId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.String)
					{
						this.facebookAccessToken = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					// If field 3 is missing or arrives with another wire type, the member keeps
					// false and its flag stays down.
					if (field.Type == TType.Bool)
					{
						this.hasFacebookFriendsAccess = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						this.ageRange = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						this.gender = iprot.ReadString();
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
		TStruct struc = new TStruct("SocialData");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// The shared TField is rewritten before each WriteFieldBegin; fields go out in id order 1
		// to 5, each kept or skipped on its own, so a reader may get any subset of them.
		if (this.facebookId != null && this.__isset.facebookId)
		{
			field.Name = "facebookId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookId);
			oprot.WriteFieldEnd();
		}
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookAccessToken);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.hasFacebookFriendsAccess)
		{
			field.Name = "hasFacebookFriendsAccess";
			field.Type = TType.Bool;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(this.hasFacebookFriendsAccess);
			oprot.WriteFieldEnd();
		}
		if (this.ageRange != null && this.__isset.ageRange)
		{
			field.Name = "ageRange";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.ageRange);
			oprot.WriteFieldEnd();
		}
		if (this.gender != null && this.__isset.gender)
		{
			field.Name = "gender";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.gender);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool facebookId;
		public bool facebookAccessToken;
		public bool hasFacebookFriendsAccess;
		public bool ageRange;
		public bool gender;
	}
}
