using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The towers a prebuilt spot was upgraded to during the mission, in upgrade order.
/// </summary>
[Serializable]
public class UpgradedTowerSpots : TAbstractBase, TBase
{
	public string[] towers;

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
				if (field.Type == TType.List)
				{
					TList list = iprot.ReadListBegin();
					towers = new string[list.Count];
					for (int i = 0; i < list.Count; i++)
					{
						towers[i] = iprot.ReadString();
					}
					iprot.ReadListEnd();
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
		oprot.WriteStructBegin(new TStruct("UpgradedTowerSpots"));
		TField field = new TField();
		if (towers != null)
		{
			field.Name = "towers";
			field.Type = TType.List;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteListBegin(new TList(TType.String, towers.Length));
			foreach (string element in towers)
			{
				oprot.WriteString(element);
			}
			oprot.WriteListEnd();
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
