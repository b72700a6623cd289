using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The base values the tower ranking of a class is measured against: damage, attack speed, the base
/// damage per second and the rank it stands for.
/// </summary>
[Serializable]
public class TowerRankingConfigDM : TAbstractBase, TBase
{
	public float damage;
	public float attackSpeed;
	public float baseDps;
	public float baseRank;

	public TowerRankingConfigDM()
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
				case 2:
					if (field.Type == TType.Double)
					{
						damage = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.Double)
					{
						attackSpeed = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 4:
					if (field.Type == TType.Double)
					{
						baseDps = (float)iprot.ReadDouble();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 5:
					if (field.Type == TType.Double)
					{
						baseRank = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("TowerRankingConfigDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "damage";
		field.Type = TType.Double;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(damage);
		oprot.WriteFieldEnd();
		field.Name = "attackSpeed";
		field.Type = TType.Double;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(attackSpeed);
		oprot.WriteFieldEnd();
		field.Name = "baseDps";
		field.Type = TType.Double;
		field.ID = 4;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(baseDps);
		oprot.WriteFieldEnd();
		field.Name = "baseRank";
		field.Type = TType.Double;
		field.ID = 5;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(baseRank);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
