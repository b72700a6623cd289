/*
 * Carries one difficulty's mission values and converts them to and from a Thrift protocol stream.
 * The four string members sit behind properties whose setters raise a flag in __isset, while the
 * four integer and enum members are plain fields with no flag. Read fills members in whatever
 * field order the stream gives, and Write emits ids 1 to 8 in ascending order, so reading back a
 * written instance restores every plain field and each string that was set and non-null.
 */
using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// What a mission costs and gives at one difficulty: energy, reward sets (a win, the first clear, a raid's
/// experience, the roulette lots), the daily raid limit and the tower class the mission presets.
/// </summary>
[Serializable]
public class MissionInfoObjectDM : TAbstractBase, TBase
{
	/// <summary>
	/// These backing fields are reached only through the properties, so every assignment, even of
	/// null, marks the matching Isset flag.
	/// </summary>
	private string _rewardSetId;
	private string _firstTimeClear_RewardSetId;
	private string _rouletteLotKey;
	private string _raidXP_RewardSetId;

	/// <summary>
	/// Plain fields have no Isset flag, so Write always sends them and an unset one goes out as 0.
	/// </summary>
	public int difficulty;
	public int energyCost;
	public int raidDailyLimit;
	public TowerClass preset_TowerClass;

	/// <summary>
	/// All flags start false on a new instance, and Read raises a flag only when that field arrives
	/// with the right type.
	/// </summary>
	public MissionInfoObjectDM.Isset __isset;

	public MissionInfoObjectDM()
	{
	}

	public string rewardSetId
	{
		get
		{
			return _rewardSetId;
		}
		set
		{
			__isset.rewardSetId = true;
			_rewardSetId = value;
		}
	}

	public string firstTimeClear_RewardSetId
	{
		get
		{
			return _firstTimeClear_RewardSetId;
		}
		set
		{
			__isset.firstTimeClear_RewardSetId = true;
			_firstTimeClear_RewardSetId = value;
		}
	}

	public string rouletteLotKey
	{
		get
		{
			return _rouletteLotKey;
		}
		set
		{
			__isset.rouletteLotKey = true;
			_rouletteLotKey = value;
		}
	}

	public string raidXP_RewardSetId
	{
		get
		{
			return _raidXP_RewardSetId;
		}
		set
		{
			__isset.raidXP_RewardSetId = true;
			_raidXP_RewardSetId = value;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
	public void Read(TProtocol iprot)
	{
		// Read does not clear members first, so on a reused instance any field missing from the
		// stream keeps its earlier value and flag.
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
					if (field.Type == TType.I32)
					{
						difficulty = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						energyCost = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						rewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						firstTimeClear_RewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						raidDailyLimit = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						// The integer is cast without a range check, so a number outside
						// TowerClass's named values is kept as it is.
						preset_TowerClass = (TowerClass)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.String)
					{
						rouletteLotKey = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.String)
					{
						raidXP_RewardSetId = iprot.ReadString();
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

	/// <summary>
	/// Plain fields are always written; a flagged member only when it holds a value and was set.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("MissionInfoObjectDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field, so each block sets Name, Type and ID before
		// WriteFieldBegin and no value carries over from the previous field.
		TField field = new TField();
		// difficulty and energyCost are written unconditionally, so a fresh instance sends
		// difficulty 0 and energyCost 0.
		field.Name = "difficulty";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(difficulty);
		oprot.WriteFieldEnd();
		field.Name = "energyCost";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(energyCost);
		oprot.WriteFieldEnd();
		// Both checks are needed because a property set to null has its flag raised but has no
		// string to write.
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		if (firstTimeClear_RewardSetId != null && __isset.firstTimeClear_RewardSetId)
		{
			field.Name = "firstTimeClear_RewardSetId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(firstTimeClear_RewardSetId);
			oprot.WriteFieldEnd();
		}
		field.Name = "raidDailyLimit";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(raidDailyLimit);
		oprot.WriteFieldEnd();
		field.Name = "preset_TowerClass";
		field.Type = TType.I32;
		field.ID = 6;
		oprot.WriteFieldBegin(field);
		// The enum goes out as its underlying int, the inverse of the cast in Read.
		oprot.WriteI32((int)preset_TowerClass);
		oprot.WriteFieldEnd();
		if (rouletteLotKey != null && __isset.rouletteLotKey)
		{
			field.Name = "rouletteLotKey";
			field.Type = TType.String;
			field.ID = 7;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rouletteLotKey);
			oprot.WriteFieldEnd();
		}
		if (raidXP_RewardSetId != null && __isset.raidXP_RewardSetId)
		{
			field.Name = "raidXP_RewardSetId";
			field.Type = TType.String;
			field.ID = 8;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(raidXP_RewardSetId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool rewardSetId;
		public bool firstTimeClear_RewardSetId;
		public bool rouletteLotKey;
		public bool raidXP_RewardSetId;
	}
}
