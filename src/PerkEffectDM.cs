using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One stat change of a perk: the stat, a quantity or a percentage of the original value, and the tower
/// class it applies to for tower stats.
/// </summary>
[Serializable]
public class PerkEffectDM : TAbstractBase, TBase
{
	public PerkStatType perkStatType;
	public AmountType amountType;
	public float value;
	public TowerClass towerClass;

	public PerkEffectDM()
	{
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
					if (field.Type == TType.I32)
					{
						perkStatType = (PerkStatType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						amountType = (AmountType)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Double)
					{
						value = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.I32)
					{
						towerClass = (TowerClass)iprot.ReadI32();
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
		TStruct struc = new TStruct("PerkEffectDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "perkStatType";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)perkStatType);
		oprot.WriteFieldEnd();
		field.Name = "amountType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)amountType);
		oprot.WriteFieldEnd();
		field.Name = "value";
		field.Type = TType.Double;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(value);
		oprot.WriteFieldEnd();
		field.Name = "towerClass";
		field.Type = TType.I32;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)towerClass);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
