using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A tower of an arena tower setup: which tower, the scraps that switch it on, and the seconds it stays on.
/// </summary>
[Serializable]
public class ArenaTowerSetupDetail : TAbstractBase, TBase
{
	public string towerId;
	public int towerCost;
	public int activeTime;
	public string towerSpotId;

	/// <summary>
	/// Reads until Stop; unknown ids and mismatched types are skipped, and absent fields keep their values.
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
					towerId = iprot.ReadString();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 2:
				if (field.Type == TType.I32)
				{
					towerCost = iprot.ReadI32();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 3:
				if (field.Type == TType.I32)
				{
					activeTime = iprot.ReadI32();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 4:
				if (field.Type == TType.String)
				{
					towerSpotId = iprot.ReadString();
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
	/// Null strings, lists and maps are left out.
	/// </summary>
	public void Write(TProtocol oprot)
	{
		oprot.WriteStructBegin(new TStruct("ArenaTowerSetupDetail"));
		TField field = new TField();
		if (towerId != null)
		{
			field.Name = "towerId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerId);
			oprot.WriteFieldEnd();
		}
		field.Name = "towerCost";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(towerCost);
		oprot.WriteFieldEnd();
		field.Name = "activeTime";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(activeTime);
		oprot.WriteFieldEnd();
		if (towerSpotId != null)
		{
			field.Name = "towerSpotId";
			field.Type = TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(towerSpotId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
