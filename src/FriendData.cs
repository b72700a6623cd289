/*
 * Holds one friend record as five optional fields and moves it to and from a Thrift protocol. Each
 * property setter raises a matching flag in __isset, Read fills members through those setters, and
 * Write emits only members whose flag is raised and, for strings, whose value is non-null. So a
 * record read into a fresh instance writes back the same set of fields it arrived with.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A Facebook friend who plays, and when energy was last sent to or asked from them.
/// </summary>
[Serializable]
public class FriendData : TAbstractBase, TBase
{
	private string _userId;
	private string _name;
	private string _fbId;
	private string _pictureUrl;
	/// <summary>
	/// A plain long cannot be null, so only its flag tells a stored 0 from a value that was never
	/// set.
	/// </summary>
	private long _lastTimeTs;

	/// <summary>
	/// Starts all false on a new instance; because it is public, a flag can be cleared to keep a
	/// member out of Write without touching its value.
	/// </summary>
	public Isset __isset;

	public FriendData()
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
			// The flag is raised before the store, even for null; Write's null check still leaves
			// a null value out.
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

	public long lastTimeTs
	{
		get
		{
			return this._lastTimeTs;
		}
		set
		{
			this.__isset.lastTimeTs = true;
			this._lastTimeTs = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Fields may arrive in any order, and the loop ends only at the Stop marker. Members that
		// are not present keep their current values, since nothing is reset first.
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
					if (field.Type == TType.String)
					{
						this.fbId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						this.pictureUrl = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I64)
					{
						this.lastTimeTs = iprot.ReadI64();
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
		TStruct struc = new TStruct("FriendData");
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
		if (this.name != null && this.__isset.name)
		{
			field.Name = "name";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.name);
			oprot.WriteFieldEnd();
		}
		if (this.fbId != null && this.__isset.fbId)
		{
			field.Name = "fbId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.fbId);
			oprot.WriteFieldEnd();
		}
		if (this.pictureUrl != null && this.__isset.pictureUrl)
		{
			field.Name = "pictureUrl";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.pictureUrl);
			oprot.WriteFieldEnd();
		}
		// There is no null check here: a raised flag alone writes the timestamp, including an
		// explicit 0.
		if (this.__isset.lastTimeTs)
		{
			field.Name = "lastTimeTs";
			field.Type = TType.I64;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(this.lastTimeTs);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool userId;
		public bool name;
		public bool fbId;
		public bool pictureUrl;
		public bool lastTimeTs;
	}
}
