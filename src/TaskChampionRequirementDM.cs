using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// What one champion slot of a task asks for: a class, a champion, a lowest level and a lowest rarity
/// (NONE, empty or 0 for no such requirement).
/// </summary>
[Serializable]
public class TaskChampionRequirementDM : TAbstractBase, TBase
{
	private string _id;
	private string _championId;

	public ChampionClass req_ChampionClass;
	public int championLevel;
	public int championRarity;

	public TaskChampionRequirementDM.Isset __isset;

	public TaskChampionRequirementDM()
	{
	}

	public string id
	{
		get
		{
			return _id;
		}
		set
		{
			__isset.id = true;
			_id = value;
		}
	}

	public string championId
	{
		get
		{
			return _championId;
		}
		set
		{
			__isset.championId = true;
			_championId = value;
		}
	}

	public string name
	{
		get
		{
			return AppLocalization.instance.Get(id + "_name");
		}
	}

	public string description
	{
		get
		{
			return AppLocalization.instance.Get(id + "_description");
		}
	}

	/// <summary>
	/// Whether a champion meets every requirement of this slot.
	/// </summary>
	private bool IsMetBy(ChampionInstance champion)
	{
		if (champion == null)
		{
			return false;
		}
		if (req_ChampionClass != ChampionClass.NONE && (champion.championDM == null || champion.championDM.championClass != req_ChampionClass))
		{
			return false;
		}
		if (!string.IsNullOrEmpty(championId) && champion.championId != championId)
		{
			return false;
		}
		if (championLevel > 0 && championLevel > champion.level)
		{
			return false;
		}
		if (championRarity > 0 && championRarity > champion.rarityLevel)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Whether the player has a champion that meets this slot.
	/// </summary>
	public bool ready
	{
		get
		{
			UserProfile profile = UserProfileManager.instance.userProfile;
			if (profile == null || profile.champions == null)
			{
				return false;
			}
			foreach (ChampionInstance champion in profile.champions.Values)
			{
				if (IsMetBy(champion))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Reads fields until the Stop marker. An unknown id, or a known id that arrives with another wire
	/// type, is skipped and leaves the member as it was.
	/// </summary>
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
						id = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						req_ChampionClass = (ChampionClass)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						championId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						championLevel = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.I32)
					{
						championRarity = iprot.ReadI32();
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
		TStruct struc = new TStruct("TaskChampionRequirementDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		if (id != null && __isset.id)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		field.Name = "req_ChampionClass";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)req_ChampionClass);
		oprot.WriteFieldEnd();
		if (championId != null && __isset.championId)
		{
			field.Name = "championId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(championId);
			oprot.WriteFieldEnd();
		}
		field.Name = "championLevel";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(championLevel);
		oprot.WriteFieldEnd();
		field.Name = "championRarity";
		field.Type = TType.I32;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(championRarity);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool championId;
	}
}
