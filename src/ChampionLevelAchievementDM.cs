/*
 * Holds six Thrift fields: id, trophyType as an i32, rewardSetId, active, category and
 * isVisibleInCollection. Read fills each field through its property, so __isset records what
 * arrived. Write sends back only recorded fields, and the three strings are also left out when
 * null. achievementDM is not among the Thrift fields, so neither Read nor Write touches it.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// An achievement completed by levelling champions up. The server tracks the progress; the client reads the
/// fields every achievement type shares (see AchievementDM).
/// </summary>
[Serializable]
public class ChampionLevelAchievementDM : TAbstractBase, TBase
{
	private string _id;
	private TrophyType _trophyType;
	private string _rewardSetId;
	private bool _active;
	private string _category;
	private bool _isVisibleInCollection;

	/// <summary>
	/// The achievement built from this entry, linked by ClientDataModel.PostProcess.
	/// </summary>
	public AchievementDM achievementDM;

	/// <summary>
	/// Flags start false. A bool field that is never read stays false in both its value and its
	/// flag, so Write leaves it out instead of sending false.
	/// </summary>
	public Isset __isset;

	public ChampionLevelAchievementDM()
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

	public TrophyType trophyType
	{
		get
		{
			return _trophyType;
		}
		set
		{
			__isset.trophyType = true;
			_trophyType = value;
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

	public bool active
	{
		get
		{
			return _active;
		}
		set
		{
			__isset.active = true;
			_active = value;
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

	public bool isVisibleInCollection
	{
		get
		{
			return _isVisibleInCollection;
		}
		set
		{
			__isset.isVisibleInCollection = true;
			_isVisibleInCollection = value;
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
						// The i32 becomes the enum as is, including numbers with no named
						// TrophyType.
						trophyType = (TrophyType)iprot.ReadI32();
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
					// active and isVisibleInCollection are read only from a Bool field. Any other
					// type is skipped and leaves the property and its flag untouched.
					if (field.Type == TType.Bool)
					{
						active = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						category = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.Bool)
					{
						isVisibleInCollection = iprot.ReadBool();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				// Ids other than 1 to 6 are skipped, so extra fields in the payload do not break
				// the read.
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
		TStruct struc = new TStruct("ChampionLevelAchievementDM");
		oprot.WriteStructBegin(struc);
		// One TField is reused for every field. Each block sets its name, type and id before
		// WriteFieldBegin.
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
		if (__isset.trophyType)
		{
			field.Name = "trophyType";
			field.Type = TType.I32;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)trophyType);
			oprot.WriteFieldEnd();
		}
		if (rewardSetId != null && __isset.rewardSetId)
		{
			field.Name = "rewardSetId";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(rewardSetId);
			oprot.WriteFieldEnd();
		}
		// Bools and the enum have no null check: once set, false or 0 is written like any other
		// value.
		if (__isset.active)
		{
			field.Name = "active";
			field.Type = TType.Bool;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(active);
			oprot.WriteFieldEnd();
		}
		if (category != null && __isset.category)
		{
			field.Name = "category";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(category);
			oprot.WriteFieldEnd();
		}
		if (__isset.isVisibleInCollection)
		{
			field.Name = "isVisibleInCollection";
			field.Type = TType.Bool;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteBool(isVisibleInCollection);
			oprot.WriteFieldEnd();
		}
		// The stop marker is written even when no field was, and it is what makes Read's loop end.
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool trophyType;
		public bool rewardSetId;
		public bool active;
		public bool category;
		public bool isVisibleInCollection;
	}
}
