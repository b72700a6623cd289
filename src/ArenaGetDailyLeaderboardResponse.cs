/*
 * Carries a list of ArenaUserScore entries and a UserProfile as a Thrift struct. Read builds the
 * score array element by element through ArenaUserScore.Read, and reads the profile through
 * UserProfile.Read. Write sends each field only when it is flagged in __isset and non-null, and
 * writes scores in array order.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The arena event's daily leaderboard.
/// </summary>
[Serializable]
public class ArenaGetDailyLeaderboardResponse : TAbstractBase, TBase
{
	private ArenaUserScore[] _payload;
	private UserProfile _user;

	/// <summary>
	/// Read raises these flags but never clears them; an instance reused across responses keeps the
	/// old payload or user if a later stream omits that field.
	/// </summary>
	public Isset __isset;

	public ArenaGetDailyLeaderboardResponse()
	{
	}

	public ArenaUserScore[] payload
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
					if (field.Type == TType.List)
					{
						ArenaUserScore[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array length comes from the list header. For example, a header count
						// of 3 allocates 3 slots, filled by 3 successive ArenaUserScore reads.
						value = new ArenaUserScore[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							ArenaUserScore _elem3;
							_elem3 = new ArenaUserScore();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						// Assigned only after the list end is read, so payload never holds a
						// partly filled array.
						this.payload = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Struct)
					{
						// The new profile is assigned, and its flag raised, before its contents
						// are read. If UserProfile.Read throws, user keeps the partly read object.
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
		TStruct struc = new TStruct("ArenaGetDailyLeaderboardResponse");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// An empty but non-null array is still written, as a list with count 0.
		if (this.payload != null && this.__isset.payload)
		{
			field.Name = "payload";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.payload.Length));
			foreach (ArenaUserScore _iter4 in this.payload)
			{
				_iter4.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		// The profile is written through its own Write, nested between this field's begin and end.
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
