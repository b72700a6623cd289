/*
 * Reads and writes, through a Thrift protocol, a world id string (field 1) and three lists: two of
 * MissionLeaderboard (fields 2 and 3) and one of FriendDataSmall (field 4). Each property setter
 * flags its field in __isset. Read accepts fields in any order and assigns them through those
 * setters. Write emits each field only when it is flagged and non-null, in ID order from 1 to 4,
 * and then the stop marker. The friends and topUsers lists share an element type and differ only
 * in field ID and name.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// The leaderboards of a world's missions: friends and top players, and the players they name.
/// </summary>
[Serializable]
public class WorldLeaderboards : TAbstractBase, TBase
{
	private string _worldId;
	private MissionLeaderboard[] _friends;
	private MissionLeaderboard[] _topUsers;
	private FriendDataSmall[] _usersData;

	/// <summary>
	/// Set by the property setters, even when the value assigned is null; Write checks both the
	/// flag and null.
	/// </summary>
	public Isset __isset;

	public WorldLeaderboards()
	{
	}

	public string worldId
	{
		get
		{
			return this._worldId;
		}
		set
		{
			this.__isset.worldId = true;
			this._worldId = value;
		}
	}

	public MissionLeaderboard[] friends
	{
		get
		{
			return this._friends;
		}
		set
		{
			this.__isset.friends = true;
			this._friends = value;
		}
	}

	public MissionLeaderboard[] topUsers
	{
		get
		{
			return this._topUsers;
		}
		set
		{
			this.__isset.topUsers = true;
			this._topUsers = value;
		}
	}

	public FriendDataSmall[] usersData
	{
		get
		{
			return this._usersData;
		}
		set
		{
			this.__isset.usersData = true;
			this._usersData = value;
		}
	}

	public void Read(TProtocol iprot)
	{
		iprot.ReadStructBegin();
		// Loops until the stop marker; an unknown field ID falls to the default case and is
		// skipped, so data with extra fields still reads.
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
					// A field 1 that arrives with a type other than string is skipped, and worldId
					// keeps whatever it held before.
					if (field.Type == TType.String)
					{
						this.worldId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.List)
					{
						MissionLeaderboard[] value;
						TList _list1 = iprot.ReadListBegin();
						// The array length is the header count; for example, a count of 3 reads
						// three MissionLeaderboard structs in sequence and stores them at indexes
						// 0 to 2.
						value = new MissionLeaderboard[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							MissionLeaderboard _elem3;
							_elem3 = new MissionLeaderboard();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.friends = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.List)
					{
						MissionLeaderboard[] value;
						TList _list4 = iprot.ReadListBegin();
						// Same steps as field 2, but the result goes to topUsers; the field ID
						// alone tells the two leaderboard lists apart.
						value = new MissionLeaderboard[_list4.Count];
						for (int _i5 = 0; _i5 < _list4.Count; _i5++)
						{
							MissionLeaderboard _elem6;
							_elem6 = new MissionLeaderboard();
							_elem6.Read(iprot);
							value[_i5] = _elem6;
						}
						iprot.ReadListEnd();
						this.topUsers = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.List)
					{
						FriendDataSmall[] value;
						TList _list7 = iprot.ReadListBegin();
						value = new FriendDataSmall[_list7.Count];
						for (int _i8 = 0; _i8 < _list7.Count; _i8++)
						{
							FriendDataSmall _elem9;
							_elem9 = new FriendDataSmall();
							_elem9.Read(iprot);
							value[_i8] = _elem9;
						}
						iprot.ReadListEnd();
						this.usersData = value;
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Skipping consumes the whole value of the unknown field, so the next
				// ReadFieldBegin starts at a field boundary.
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
		TStruct struc = new TStruct("WorldLeaderboards");
		oprot.WriteStructBegin(struc);
		// One TField is reused: each block below overwrites Name, Type and ID before
		// WriteFieldBegin.
		TField field = new TField();
		if (this.worldId != null && this.__isset.worldId)
		{
			field.Name = "worldId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(this.worldId);
			oprot.WriteFieldEnd();
		}
		if (this.friends != null && this.__isset.friends)
		{
			field.Name = "friends";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			// The list header carries the element type Struct and the array length, and exactly
			// that many elements follow.
			oprot.WriteListBegin(new TList(TType.Struct, this.friends.Length));
			foreach (MissionLeaderboard _iter10 in this.friends)
			{
				_iter10.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		if (this.topUsers != null && this.__isset.topUsers)
		{
			field.Name = "topUsers";
			field.Type = TType.List;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.topUsers.Length));
			foreach (MissionLeaderboard _iter11 in this.topUsers)
			{
				_iter11.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		// A usersData array that was never assigned, or was assigned null, is left out of the
		// output.
		if (this.usersData != null && this.__isset.usersData)
		{
			field.Name = "usersData";
			field.Type = TType.List;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.usersData.Length));
			foreach (FriendDataSmall _iter12 in this.usersData)
			{
				_iter12.Write(oprot);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool worldId;
		public bool friends;
		public bool topUsers;
		public bool usersData;
	}
}
