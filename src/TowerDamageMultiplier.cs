using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The damage multiplier an enemy takes from towers of one class.
/// </summary>
[Serializable]
public class TowerDamageMultiplier : TAbstractBase, TBase
{
	public TowerClass towerDamage_towerClass;
	public float towerDamageMultiplier;

	public TowerDamageMultiplier()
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
						towerDamage_towerClass = (TowerClass)iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.Double)
					{
						towerDamageMultiplier = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("TowerDamageMultiplier");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "towerDamage_towerClass";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)towerDamage_towerClass);
		oprot.WriteFieldEnd();
		field.Name = "towerDamageMultiplier";
		field.Type = TType.Double;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(towerDamageMultiplier);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
