using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// One stat change of a relic: the stat it modifies and a quantity or a percentage of the original value.
/// </summary>
[Serializable]
public class RelicChunkDM : TAbstractBase, TBase
{
	public RelicModifierType relicModifierType;
	public AmountType amountType;
	public float amount;

	public RelicChunkDM()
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
						relicModifierType = (RelicModifierType)iprot.ReadI32();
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
						amount = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("RelicChunkDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "relicModifierType";
		field.Type = TType.I32;
		field.ID = 1;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)relicModifierType);
		oprot.WriteFieldEnd();
		field.Name = "amountType";
		field.Type = TType.I32;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteI32((int)amountType);
		oprot.WriteFieldEnd();
		field.Name = "amount";
		field.Type = TType.Double;
		field.ID = 3;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(amount);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
