/*
 * Sends the access token and a SocialRequestAction over the Thrift wire so the server can pick
 * which playing friends to list. Setters flag members in __isset, and Write sends only flagged
 * ones, leaving the token out when it is null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Asks for the Facebook friends who play and accept an energy request or gift.
/// </summary>
[Serializable]
public class SocialGetPlayingFriendsRequest : TAbstractBase, TBase
{
	private string _facebookAccessToken;
	private SocialRequestAction _action;

	public Isset __isset;

	public SocialGetPlayingFriendsRequest()
	{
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

	public SocialRequestAction action
	{
		get
		{
			return this._action;
		}
		set
		{
			this.__isset.action = true;
			this._action = value;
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
					// Field 1 must arrive as a String; any other wire type is skipped and leaves
					// the token unset.
					if (field.Type == TType.String)
					{
						this.facebookAccessToken = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						// The cast accepts any 32-bit value, so a number outside the two named
						// actions is stored as is.
						this.action = (SocialRequestAction)iprot.ReadI32();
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
		TStruct struc = new TStruct("SocialGetPlayingFriendsRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookAccessToken);
			oprot.WriteFieldEnd();
		}
		// The enum can't be null, so only the flag decides; an unassigned action is omitted
		// instead of being sent as its default 0, acceptsEnergyRequestOfFacebookFriends.
		if (this.__isset.action)
		{
			field.Name = "action";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)this.action);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool facebookAccessToken;
		public bool action;
	}
}
