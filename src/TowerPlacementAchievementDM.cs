using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// Achievement for placing towers of a class an amount of times.
/// The fields every achievement table shares (id, category, trophy, reward set, active and
/// collection flags) come first; AchievementDM is built from them.
/// </summary>
[Serializable]
public class TowerPlacementAchievementDM : TAbstractBase, TBase
{
	private string _id;
	private string _category;
	private string _rewardSetId;

	public TrophyType trophyType;
	public bool active;
	public bool isVisibleInCollection;

	/// <summary>
	/// The achievement built from this entry; set by ClientDataModel.AchievementPostProcess, not serialized.
	/// </summary>
	public AchievementDM achievementDM;

	public TowerPlacementAchievementDM.Isset __isset;

	public TowerPlacementAchievementDM()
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

	public string category
	{
		get
		{
			return _category;
		}
		set
		{
			__isset.category = true;
			_category = value;
		}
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
					if (field.Type == TType.String)
					{
						category = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						trophyType = (TrophyType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.String)
					{
						rewardSetId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.Bool)
					{
						active = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 8:
					if (field.Type == TType.Bool)
					{
						isVisibleInCollection = iprot.ReadBool();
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
		TStruct struc = new TStruct("TowerPlacementAchievementDM");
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
		if (category != null && __isset.category)
		{
			field.Name = "category";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(category);
			oprot.WriteFieldEnd();
		}
		field.Name = "trophyType";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)trophyType);
		oprot.WriteFieldEnd();
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		field.Name = "active";
		field.Type = TType.Bool;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(active);
		oprot.WriteFieldEnd();
		field.Name = "isVisibleInCollection";
		field.Type = TType.Bool;
		field.ID = 8;
		oprot.WriteFieldBegin(field);
		oprot.WriteBool(isVisibleInCollection);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool category;
		public bool rewardSetId;
	}
}
