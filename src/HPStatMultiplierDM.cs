using System;
using System.Collections.Generic;
using Thrift.Protocol;

/// <summary>
/// The health multiplier a champion gets at a level.
/// </summary>
[Serializable]
public class HPStatMultiplierDM : TAbstractBase, TBase
{
	public float multiplier;

	public HPStatMultiplierDM()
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
						multiplier = (float)iprot.ReadDouble();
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
		TStruct struc = new TStruct("HPStatMultiplierDM");
		oprot.WriteStructBegin(struc);
		TField field = new TField();
		field.Name = "multiplier";
		field.Type = TType.Double;
		field.ID = 2;
		oprot.WriteFieldBegin(field);
		oprot.WriteDouble(multiplier);
		oprot.WriteFieldEnd();
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
