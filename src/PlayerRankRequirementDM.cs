using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One player rank: the cumulative experience that reaches it, the experience from the rank before (delta)
/// and the energy cap it gives.
/// </summary>
[Serializable]
public class PlayerRankRequirementDM : TAbstractBase, TBase
{
	public int cumulativePlayerRankXP;
	public int delta;
	public int maxEnergyCap;

	public PlayerRankRequirementDM()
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
						cumulativePlayerRankXP = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 2:
					if (field.Type == TType.I32)
					{
						delta = iprot.ReadI32();
					}
					else
					{
						TProtocolUtil.Skip(iprot, field.Type);
					}
					break;
				case 3:
					if (field.Type == TType.I32)
					{
						maxEnergyCap = iprot.ReadI32();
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
		TStruct struc = new TStruct("PlayerRankRequirementDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "cumulativePlayerRankXP";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(cumulativePlayerRankXP);
		oprot.WriteFieldEnd();
		field.Name = "delta";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(delta);
		oprot.WriteFieldEnd();
		field.Name = "maxEnergyCap";
		field.Type = TType.I32;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32(maxEnergyCap);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
