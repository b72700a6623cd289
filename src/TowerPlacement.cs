using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A tower built or sold during the mission, with the server time it happened at.
/// </summary>
[Serializable]
public class TowerPlacement : TAbstractBase, TBase
{
	public string towerId;
	public long placementTs;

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
				if (field.Type == TType.I64)
				{
					placementTs = iprot.ReadI64();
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
		oprot.WriteStructBegin(new TStruct("TowerPlacement"));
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
		field.Name = "placementTs";
		field.Type = TType.I64;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI64(placementTs);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
