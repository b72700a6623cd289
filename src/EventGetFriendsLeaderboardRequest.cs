/*
 * Carries an event id and a Facebook access token for a friends leaderboard request, and
 * serializes them with Thrift. Each value is flagged in __isset when assigned. Write emits each
 * one, id 1 then id 2, only when it is flagged and not null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// Asks for the challenge scores of the player's Facebook friends.
/// </summary>
[Serializable]
public class EventGetFriendsLeaderboardRequest : TAbstractBase, TBase
{
	private string _eventId;
	private string _facebookAccessToken;

	public Isset __isset;

	public EventGetFriendsLeaderboardRequest()
	{
	}

	public string eventId
	{
		get
		{
			return this._eventId;
		}
		set
		{
			this.__isset.eventId = true;
			this._eventId = value;
		}
	}

	/// <summary>
	/// Held and written as a plain string with no checks. Write leaves it out when null, so a
	/// request without a token carries only the event id.
	/// </summary>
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
					if (field.Type == TType.String)
					{
						this.eventId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// The token is accepted only as a string field with id 2; with any other type it
				// is skipped and the previous token stays.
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
		TStruct struc = new TStruct("EventGetFriendsLeaderboardRequest");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (this.eventId != null && this.__isset.eventId)
		{
			field.Name = "eventId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.eventId);
			oprot.WriteFieldEnd();
		}
		// The null test and the flag test both have to pass. Assigning null still raises the flag,
		// but the field is not sent.
		if (this.facebookAccessToken != null && this.__isset.facebookAccessToken)
		{
			field.Name = "facebookAccessToken";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.facebookAccessToken);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool eventId;
		public bool facebookAccessToken;
	}
}
