/*
 * Describes a booster as a Thrift struct: its id, the skill it casts, how many are held and its
 * two 2D asset names, read from and written to a TProtocol. Setters mark __isset, Read assigns
 * through them, and Write emits only marked members. As an IInteracterDM it exposes id as
 * interacterId and receives kill reports. skillDM resolves skillId against ClientDataModel.current
 * on demand.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A booster the player owns quantity of and fires in battle: firing it casts skillId. Boosters
/// have an on and an off sprite.
/// </summary>
[Serializable]
public class ConsumableDM : TAbstractBase, TBase, IInteracterDM
{
	private string _id;
	private string _skillId;
	private int _quantity;
	private string _asset2dOn;
	private string _asset2dOff;

	public Isset __isset;

	public ConsumableDM()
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

	public string skillId
	{
		get
		{
			return _skillId;
		}
		set
		{
			__isset.skillId = true;
			_skillId = value;
		}
	}

	public int quantity
	{
		get
		{
			return _quantity;
		}
		set
		{
			__isset.quantity = true;
			_quantity = value;
		}
	}

	public string asset2dOn
	{
		get
		{
			return _asset2dOn;
		}
		set
		{
			__isset.asset2dOn = true;
			_asset2dOn = value;
		}
	}

	public string asset2dOff
	{
		get
		{
			return _asset2dOff;
		}
		set
		{
			__isset.asset2dOff = true;
			_asset2dOff = value;
		}
	}

	/// <summary>
	/// Cache behind skillDM; only that getter fills it.
	/// </summary>
	private SkillDM _skillDM;

	/// <summary>
	/// The skill of skillId, looked up on first use; null when the data model does not know it.
	/// </summary>
	public SkillDM skillDM
	{
		get
		{
			// The lookup runs only while the cache is null and skillId is set. After a hit, later
			// reads return the cached skill without touching ClientDataModel.current, and changing
			// skillId afterwards does not refresh it.
			if (_skillDM == null && skillId != null)
			{
				ClientDataModel.current.skillsDM.TryGetValue(skillId, out _skillDM);
			}
			return _skillDM;
		}
	}

	public string interacterId
	{
		get
		{
			return id;
		}
	}

	/// <summary>
	/// The battle's kill summary counts only heroes' and towers' kills, so a booster's kill is only
	/// logged.
	/// </summary>
	public void AddKill(string enemyId, bool isSpawn)
	{
		Log.Debug("Booster {0} killed {1}", id, enemyId);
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
			// Field ids 1, 2, 3, 5 and 6 are read. Any other id, 4 included, goes to the default
			// branch and is skipped.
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
						skillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						quantity = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						asset2dOn = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.String)
					{
						asset2dOff = iprot.ReadString();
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
		TStruct struc = new TStruct("ConsumableDM");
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
		if (skillId != null && __isset.skillId)
		{
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		// quantity depends only on its flag, so an unset count is left out instead of being
		// written as 0.
		if (__isset.quantity)
		{
			field.Name = "quantity";
			field.Type = TType.I32;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(quantity);
			oprot.WriteFieldEnd();
		}
		if (asset2dOn != null && __isset.asset2dOn)
		{
			field.Name = "asset2dOn";
			field.Type = TType.String;
			// asset2dOn keeps wire id 5 and asset2dOff keeps id 6, matching the ids Read expects.
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(asset2dOn);
			oprot.WriteFieldEnd();
		}
		if (asset2dOff != null && __isset.asset2dOff)
		{
			field.Name = "asset2dOff";
			field.Type = TType.String;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(asset2dOff);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool id;
		public bool skillId;
		public bool quantity;
		public bool asset2dOn;
		public bool asset2dOff;
	}
}
