/*
 * Serializes a power-up definition with Thrift. The inherited AssetDM fields id, bundleId and
 * assetName fill field ids 1 to 3, ahead of the type, skill id, drop cap and weight as ids 4 to 7.
 * Read dispatches on field id and stores each value, and Write emits the fields in id order. Only
 * the three own properties track presence in __isset. The inherited fields and the public weight
 * field have no flags, so bundleId and weight are written on every call, zero included, while id
 * and assetName are left out only when null.
 */
using System;
using Thrift.Protocol;

/// <summary>
/// A power-up that drops in the arena: picking it up casts skillId. At most dropCap of it drop in a
/// battle.
/// </summary>
[Serializable]
public class ArenaPowerUpDM : AssetDM, TAbstractBase, TBase
{
	private ArenaPowerUpType _arenaPowerUpType;
	private string _skillId;
	private int _dropCap;

	/// <summary>
	/// This is not behind a property, so assigning it sets no flag and Write always sends it.
	/// </summary>
	public int weight;
	public Isset __isset;

	public ArenaPowerUpDM()
	{
	}

	public ArenaPowerUpType arenaPowerUpType
	{
		get
		{
			return _arenaPowerUpType;
		}
		set
		{
			__isset.arenaPowerUpType = true;
			_arenaPowerUpType = value;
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

	public int dropCap
	{
		get
		{
			return _dropCap;
		}
		set
		{
			__isset.dropCap = true;
			_dropCap = value;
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
						// Goes to the inherited bundleId, which Write sends even when no field 2
						// was read.
						bundleId = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.String)
					{
						assetName = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						// The raw integer is cast without a check, so a value that matches no
						// named member of ArenaPowerUpType is kept as that number.
						arenaPowerUpType = (ArenaPowerUpType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.String)
					{
						skillId = iprot.ReadString();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 6:
					if (field.Type == TType.I32)
					{
						dropCap = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 7:
					if (field.Type == TType.I32)
					{
						weight = iprot.ReadI32();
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
		TStruct struc = new TStruct("ArenaPowerUpDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		// id has no presence flag, so null is the only case that leaves it out.
		if (id != null)
		{
			field.Name = "id";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(id);
			oprot.WriteFieldEnd();
		}
		field.Name = "bundleId";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(bundleId);
		oprot.WriteFieldEnd();
		if (assetName != null)
		{
			field.Name = "assetName";
			field.Type = TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(assetName);
			oprot.WriteFieldEnd();
		}
		// Enum and int fields have no null to test, so only the flag decides. A type never
		// assigned is left out, while one assigned its zero value is written.
		if (__isset.arenaPowerUpType)
		{
			field.Name = "arenaPowerUpType";
			field.Type = TType.I32;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32((int)arenaPowerUpType);
			oprot.WriteFieldEnd();
		}
		if (skillId != null && __isset.skillId)
		{
			field.Name = "skillId";
			field.Type = TType.String;
			field.ID = 5;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(skillId);
			oprot.WriteFieldEnd();
		}
		if (__isset.dropCap)
		{
			field.Name = "dropCap";
			field.Type = TType.I32;
			field.ID = 6;
			oprot.WriteFieldBegin(field);
			oprot.WriteI32(dropCap);
			oprot.WriteFieldEnd();
		}
		field.Name = "weight";
		field.Type = TType.I32;
		field.ID = 7;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(weight);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}

	[Serializable]
	public struct Isset
	{
		public bool arenaPowerUpType;
		public bool skillId;
		public bool dropCap;
	}
}
