using System;
using Thrift.Protocol;

/// <summary>
/// A hard-currency pouch that a roulette reward can name. The roulette only checks that the id is
/// known, so the pouch carries no fields of its own.
/// </summary>
[Serializable]
public class AscPackDM : TAbstractBase, TBase
{
	public AscPackDM()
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
		TStruct struc = new TStruct("AscPackDM");
		oprot.WriteStructBegin(struc);
		oprot.WriteFieldStop();
		oprot.WriteStructEnd();
	}
}
