using System;
using Thrift.Protocol;

/// <summary>
/// The points multiplier for finishing a mission with at least a share of its lives left. The client never reads it, so it carries no fields.
/// </summary>
[Serializable]
public class MissionLivesPointsMultipliersDM : TAbstractBase, TBase
{
	public MissionLivesPointsMultipliersDM()
	{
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
			TProtocolUtil.Skip(iprot, field.Type);
			iprot.ReadFieldEnd();
		}
		iprot.ReadStructEnd();
	}

	public void Write(TProtocol oprot)
	{
		TStruct struc = new TStruct("MissionLivesPointsMultipliersDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
