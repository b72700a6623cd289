using System;
using Thrift.Protocol;

/// <summary>
/// The Facebook friends' leaderboards of a world, one per mission.
/// </summary>
[Serializable]
public class RankingWorldFbFriendsRankingResponseObject : TAbstractBase, TBase
{
	private string _worldId;
	private MissionLeaderboard[] _missions;

	public Isset __isset;

	public RankingWorldFbFriendsRankingResponseObject()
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

	public MissionLeaderboard[] missions
	{
		get
		{
			return this._missions;
		}
		set
		{
			this.__isset.missions = true;
			this._missions = value;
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
						value = new MissionLeaderboard[_list1.Count];
						for (int _i2 = 0; _i2 < _list1.Count; _i2++)
						{
							MissionLeaderboard _elem3;
							_elem3 = new MissionLeaderboard();
							_elem3.Read(iprot);
							value[_i2] = _elem3;
						}
						iprot.ReadListEnd();
						this.missions = value;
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
		TStruct struc = new TStruct("RankingWorldFbFriendsRankingResponseObject");
		oprot.WriteStructBegin(struc);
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
		if (this.missions != null && this.__isset.missions)
		{
			field.Name = "missions";
			field.Type = TType.List;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.Struct, this.missions.Length));
			foreach (MissionLeaderboard _iter4 in this.missions)
			{
				_iter4.Write(oprot);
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
		public bool missions;
	}
}
