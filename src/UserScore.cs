/*
 * Holds one leaderboard row (user id, name, rank position, rank points, score and picture url) and
 * reads or writes it through a Thrift protocol. Each property setter raises its member's flag in
 * __isset, and Read fills members through those setters. Write sends only members whose flag is
 * up, and strings also only when they are not null. A fresh instance therefore writes an empty
 * struct holding just the stop marker.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A player's score in an event or mission leaderboard.
/// </summary>
[Serializable]
public class UserScore : TAbstractBase, TBase, BaseUserScore
{
	private string _userId;
	private string _name;
	private int _rankPosition;
	private int _rankPoints;
	private int _score;
	private string _pictureUrl;

	/// <summary>
	/// Every flag starts false; only the property setters raise them, and nothing here lowers them
	/// again.
	/// </summary>
	public Isset __isset;

	public UserScore()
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

	public int rankPosition
	{
		get
		{
			return this._rankPosition;
		}
		set
		{
			this.__isset.rankPosition = true;
			this._rankPosition = value;
		}
	}

	public int rankPoints
	{
		get
		{
			return this._rankPoints;
		}
		set
		{
			this.__isset.rankPoints = true;
			this._rankPoints = value;
		}
	}

	public int score
	{
		get
		{
			return this._score;
		}
		set
		{
			this.__isset.score = true;
			this._score = value;
		}
	}

	public string pictureUrl
	{
		get
		{
			return this._pictureUrl;
		}
		set
		{
			this.__isset.pictureUrl = true;
			this._pictureUrl = value;
		}
	}

	/// <summary>
	/// A read-only alias of score: it has no field or flag of its own and is neither read nor
	/// written on the wire.
	/// </summary>
	public int basePoints
	{
		get
		{
			return score;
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
			// Ids 1 to 6 fill a member only when the wire type also matches; any other id or type
			// is skipped and leaves the member unchanged, so rows that carry extra fields can
			// still be read.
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
						this.name = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						this.rankPosition = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						this.rankPoints = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						this.score = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						this.pictureUrl = iprot.ReadString();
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
		TStruct struc = new TStruct("UserScore");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every member, so name, type and id are all set again before
		// each WriteFieldBegin.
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
		if (this.name != null && this.__isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.name);
			oprot.WriteFieldEnd();
		}
		// An int member is sent only when its flag is up: a rankPosition never set is left out
		// rather than written as 0, and a reader of this struct then keeps its own value, which is
		// 0 for a new instance.
		if (this.__isset.rankPosition)
		{
			field.Name = "rankPosition";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.rankPosition);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.rankPoints)
		{
			field.Name = "rankPoints";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.rankPoints);
			oprot.WriteFieldEnd();
		}
		if (this.__isset.score)
		{
			field.Name = "score";
			field.Type = TType.I32;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(this.score);
			oprot.WriteFieldEnd();
		}
		if (this.pictureUrl != null && this.__isset.pictureUrl)
		{
			field.Name = "pictureUrl";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.pictureUrl);
			oprot.WriteFieldEnd();
		}
		// The stop marker ends the struct; Read relies on it to leave its loop.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userId;
		public bool name;
		public bool rankPosition;
		public bool rankPoints;
		public bool score;
		public bool pictureUrl;
	}
}
