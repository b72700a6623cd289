using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// A world's mission slot: the mission played on the light side and the one played on the dark side (fields 1
/// and 2).
/// </summary>
[Serializable]
public class MissionDef : TAbstractBase, TBase
{
	public string lightSide_missionId;
	public string darkSide_missionId;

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
					lightSide_missionId = iprot.ReadString();
				}
				else
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				break;
			case 2:
				if (field.Type == TType.String)
				{
					darkSide_missionId = iprot.ReadString();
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
		oprot.WriteStructBegin(new TStruct("MissionDef"));
		TField field = new TField();
		if (lightSide_missionId != null)
		{
			field.Name = "lightSide_missionId";
			field.Type = TType.String;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(lightSide_missionId);
			oprot.WriteFieldEnd();
		}
		if (darkSide_missionId != null)
		{
			field.Name = "darkSide_missionId";
			field.Type = TType.String;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(darkSide_missionId);
			oprot.WriteFieldEnd();
		}
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
